/*
 * Tests the bridge to FluentValidation. A command validator built on
 * AbstractPropertyValidatorExtension reuses the Customer entity's rules by mapping command members
 * to entity members. The internal ErrorCodes translate to FluentErrorCodes strings, and two extra
 * rule extensions check date-only values and enum names given as strings. Results come from
 * FluentValidation's own Validate.
 */
using System;
using System.Linq;
using FluentValidation;
using FluentValidation.TestHelper;
using GalriMex.Platform.FluentPropertyValidator;
using Xunit;

namespace GalriMex.Platform.Tests
{
    public class Customer
    {
        public string Name { get; set; }
        public int Age { get; set; }
    }

    public class CustomerValidator : FluentPropertyValidator<Customer>
    {
        public CustomerValidator()
        {
            RuleFor(x => x.Name).NotEmpty().MaximumLength(10);
            RuleFor(x => x.Age).GreaterThanOrEqualTo(18);
        }
    }

    public class CreateCustomer
    {
        /// <summary>
        /// These defaults make a fresh CreateCustomer pass every rule, so each test changes only
        /// the members it targets.
        /// </summary>
        public string CustomerName { get; set; } = "Ann";
        public int Age { get; set; } = 30;
        public DateTime BirthDate { get; set; } = new DateTime(1996, 5, 1);
        public DateTime? StartDate { get; set; }
        public string Color { get; set; } = "Red";
    }

    public class CreateCustomerValidator : AbstractPropertyValidatorExtension<CreateCustomer, CustomerValidator, Customer>
    {
        public CreateCustomerValidator()
        {
            // CustomerName is checked with every Name rule of CustomerValidator, and the failure
            // messages use the entity member name, as in "Name must not be blank".
            RuleFor(c => c.CustomerName, e => e.Name);
            RuleFor(c => c.Age, e => e.Age);
            RuleFor(c => c.BirthDate).MustBeValidDateOnly();
            // On the nullable member, null passes; a value fails if it has a time of day or a Utc
            // kind.
            RuleFor(c => c.StartDate).MustBeValidDateOnly();
            // The string must match a Color member name exactly; the tests show that "red" fails
            // and a blank string passes.
            RuleFor(c => c.Color).MustExistInEnum<CreateCustomer, Color>();
        }
    }

    public class FluentValidationTests
    {
        readonly CreateCustomerValidator _validator = new CreateCustomerValidator();

        [Fact]
        public void CommandValidatorAppliesEntityRules()
        {
            Assert.True(_validator.Validate(new CreateCustomer()).IsValid);

            // Failures come in rule order, with the internal codes converted to FluentErrorCodes
            // strings.
            var errors = _validator.Validate(new CreateCustomer { CustomerName = "", Age = 17 }).Errors;
            Assert.Equal(new[] { FluentErrorCodes.NOT_EMPTY, FluentErrorCodes.GREATER_THAN_OR_EQUAL }, errors.Select(e => e.ErrorCode));
            Assert.Equal(new[] { "Name must not be blank", "Age must be greater than or equal to 18" }, errors.Select(e => e.ErrorMessage));
        }

        [Theory]
        [InlineData(ErrorCodes.UNSPECIFIED, "")]
        [InlineData(ErrorCodes.MAXIMUM_LENGTH, FluentErrorCodes.MAXIMUM_LENGTH)]
        [InlineData(ErrorCodes.NOT_EMPTY, FluentErrorCodes.NOT_EMPTY)]
        [InlineData(ErrorCodes.NOT_NULL, FluentErrorCodes.NOT_NULL)]
        [InlineData(ErrorCodes.NULL, FluentErrorCodes.NULL)]
        [InlineData(ErrorCodes.GREATER_THAN_OR_EQUAL, FluentErrorCodes.GREATER_THAN_OR_EQUAL)]
        [InlineData(ErrorCodes.LESS_THAN_OR_EQUAL, FluentErrorCodes.LESS_THAN_OR_EQUAL)]
        [InlineData(ErrorCodes.IS_IN_ENUM, FluentErrorCodes.IS_IN_ENUM)]
        [InlineData(ErrorCodes.PREDICATE, FluentErrorCodes.PREDICATE)]
        [InlineData(ErrorCodes.MINIMUM_LENGTH, FluentErrorCodes.MINUMUM_LENGTH)]
        [InlineData((ErrorCodes)99, "Translation for validation error code 99 not defined")]
        public void ErrorCodesMapToFluentNames(ErrorCodes code, string expected)
        {
            // UNSPECIFIED maps to the empty string, and an undefined code returns a text naming
            // its number instead of throwing.
            Assert.Equal(expected, FluentValidationExtensions.ConvertToFluentValidationError(code));
        }

        [Fact]
        public void DateOnlyRule()
        {
            var errors = _validator.Validate(new CreateCustomer
            {
                BirthDate = DateTime.SpecifyKind(new DateTime(1996, 5, 1), DateTimeKind.Utc),
                StartDate = new DateTime(2026, 1, 1, 8, 0, 0)
            }).Errors;
            // The Utc kind on BirthDate and the 08:00 time on StartDate each fail with
            // CUSTOM_DATE_ONLY.
            Assert.Equal(new[] { "BirthDate", "StartDate" }, errors.Select(e => e.PropertyName));
            Assert.All(errors, e => Assert.Equal(FluentErrorCodes.CUSTOM_DATE_ONLY, e.ErrorCode));
            Assert.True(_validator.Validate(new CreateCustomer { StartDate = new DateTime(2026, 1, 1) }).IsValid);
        }

        [Fact]
        public void EnumNameRule()
        {
            Assert.True(_validator.Validate(new CreateCustomer { Color = " " }).IsValid);
            // Matching is case-sensitive, so "red" fails, and the failure is reported on the Color
            // property with the IS_IN_ENUM code.
            var failure = Assert.Single(_validator.Validate(new CreateCustomer { Color = "red" }).Errors);
            Assert.Equal(("Color", FluentErrorCodes.IS_IN_ENUM), (failure.PropertyName, failure.ErrorCode));
        }
    }
}
