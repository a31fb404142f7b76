/*
 * Tests the property validator that checks one member value at a time. A Person rule set exercises
 * each built-in rule with its error code and default or custom message. Two custom validators show
 * SetValidator with a PropertyValidator subclass and with a bare interface implementation. Further
 * tests cover When conditions with and without a Person instance, the throwing variant and its
 * exception text, ObjectValidationResult tracking failures per property across calls, and the
 * ShouldHave/ShouldNot assertion helpers.
 */
using System;
using GalriMex.Platform.FluentPropertyValidator;
using Xunit;

namespace GalriMex.Platform.Tests
{
    public enum Color { Red = 1, Green = 2 }

    /// <summary>
    /// As a flags enum, any combination of defined bits passes IsInEnum, while an undefined bit or
    /// zero fails.
    /// </summary>
    [Flags]
    public enum Access { Read = 1, Write = 2, Delete = 4 }

    /// <summary>
    /// The ulong base with the top bit set checks that flag combinations are handled across the
    /// full 64-bit range.
    /// </summary>
    [Flags]
    public enum Bits : ulong { Low = 1, High = 1UL << 63 }

    public class Person
    {
        public string Name { get; set; }
        public string Nick { get; set; }
        public string Note { get; set; }
        public int Age { get; set; }
        public int? Score { get; set; }
        public Color Color { get; set; }
        public Access Access { get; set; }
        public Bits Bits { get; set; }
        public bool IsMember { get; set; }
        public string MemberCode { get; set; }
    }

    public class PersonValidator : FluentPropertyValidator<Person>
    {
        public PersonValidator()
        {
            // Name has two RuleFor calls; both apply, and their failures appear in registration
            // order.
            RuleFor(x => x.Name).NotEmpty().MaximumLength(5);
            RuleFor(x => x.Name).Must(name => name != "Administrator");
            RuleFor(x => x.Nick).NotNull().MinimumLength(2);
            RuleFor(x => x.Note).Null();
            // The custom message applies only to GreaterThanOrEqualTo, and {ValidatedValue:D3}
            // formats 7 as "007"; LessThanOrEqualTo keeps its default text.
            RuleFor(x => x.Age).GreaterThanOrEqualTo(18).WithMessage("{PropertyName} {ValidatedValue:D3} is under 18")
                .LessThanOrEqualTo(99);
            // Score is nullable, and a null value skips both comparisons.
            RuleFor(x => x.Score).GreaterThanOrEqualTo(0).LessThanOrEqualTo(10);
            RuleFor(x => x.Color).IsInEnum();
            RuleFor(x => x.Access).IsInEnum();
            RuleFor(x => x.Bits).IsInEnum();
            // When guards NotEmpty with the Person instance; without an instance the rule still
            // runs and a warning is appended to its message.
            RuleFor(x => x.MemberCode).NotEmpty().When(p => p.IsMember);
        }
    }

    public class EvenValidator : PropertyValidator<Person, int>
    {
        /// <summary>
        /// ErrorCode is set in the constructor, and GetDefaultMessageTemplate supplies the text
        /// used when no WithMessage is given.
        /// </summary>
        public EvenValidator() => ErrorCode = ErrorCodes.PREDICATE;

        public override bool IsValid(int value) => value % 2 == 0;

        protected override string GetDefaultMessageTemplate(ErrorCodes errorCode) => "{PropertyName} must be even";
    }

    /// <summary>
    /// Implements the interface directly instead of deriving from PropertyValidator, supplying the
    /// code, the check and the message template itself.
    /// </summary>
    public class NoSpaceValidator : IPropertyValidator<Person, string>
    {
        public ErrorCodes ErrorCode => ErrorCodes.PREDICATE;

        public bool IsValid(string value) => !value.Contains(' ');

        public string GetDefaultMessageTemplate(ErrorCodes errorCode) => "{PropertyName} holds a space";
    }

    public class OwnRulesValidator : FluentPropertyValidator<Person>
    {
        public OwnRulesValidator()
        {
            RuleFor(x => x.Age).SetValidator(new EvenValidator());
            RuleFor(x => x.Name).SetValidator(new NoSpaceValidator());
        }
    }

    public class FluentPropertyValidatorTests
    {
        readonly PersonValidator _validator = new PersonValidator();

        [Fact]
        public void ValidatesOnePropertyValue()
        {
            Assert.True(_validator.ValidatePropertyValue(x => x.Name, "Bob").IsValid);

            // Whitespace counts as empty for NotEmpty, and the failure keeps the attempted value
            // unchanged alongside the property name, message and code.
            var failure = Assert.Single(_validator.ValidatePropertyValue(x => x.Name, " ").Errors);
            Assert.Equal("Name", failure.PropertyName);
            Assert.Equal("Name must not be blank", failure.ErrorMessage);
            Assert.Equal(" ", failure.AttemptedValue);
            Assert.Equal(ErrorCodes.NOT_EMPTY, failure.ErrorCode);
        }

        [Fact]
        public void EveryRuleForTheMemberRuns()
        {
            // "Robert" has 6 characters, over the limit of 5, so only MaximumLength fails;
            // "Administrator" also fails the Must predicate, which is reported second.
            Assert.Equal(ErrorCodes.MAXIMUM_LENGTH, Assert.Single(_validator.ValidatePropertyValue(x => x.Name, "Robert").Errors).ErrorCode);
            Assert.Equal(new[] { ErrorCodes.MAXIMUM_LENGTH, ErrorCodes.PREDICATE },
                _validator.ValidatePropertyValue(x => x.Name, "Administrator").Errors.ConvertAll(f => f.ErrorCode));
            // IsMember has no rules, so any value is valid.
            Assert.True(_validator.ValidatePropertyValue(x => x.IsMember, true).IsValid);
        }

        [Fact]
        public void NullAndLengthRules()
        {
            Assert.Equal(ErrorCodes.NOT_NULL, Assert.Single(_validator.ValidatePropertyValue(x => x.Nick, null).Errors).ErrorCode);
            Assert.Equal(ErrorCodes.MINIMUM_LENGTH, Assert.Single(_validator.ValidatePropertyValue(x => x.Nick, "a").Errors).ErrorCode);
            Assert.Equal("Note must be null", Assert.Single(_validator.ValidatePropertyValue(x => x.Note, "x").Errors).ErrorMessage);
            Assert.True(_validator.ValidatePropertyValue(x => x.Note, null).IsValid);
        }

        [Fact]
        public void ComparisonRulesAndMessagePlaceholders()
        {
            // The custom template gives "Age 007 is under 18", and 100 gets the default
            // LessThanOrEqualTo text naming the limit.
            Assert.Equal("Age 007 is under 18", Assert.Single(_validator.ValidatePropertyValue(x => x.Age, 7).Errors).ErrorMessage);
            var tooOld = Assert.Single(_validator.ValidatePropertyValue(x => x.Age, 100).Errors);
            Assert.Equal((ErrorCodes.LESS_THAN_OR_EQUAL, "Age must be less than or equal to 99"), (tooOld.ErrorCode, tooOld.ErrorMessage));
            Assert.True(_validator.ValidatePropertyValue(x => x.Age, 18).IsValid);
        }

        [Fact]
        public void NullableComparisonsPassNullAndCheckValues()
        {
            // Null passes, -1 and 11 each fail one bound, and AttemptedValue holds the boxed int.
            Assert.True(_validator.ValidatePropertyValue(x => x.Score, null).IsValid);
            Assert.Equal(ErrorCodes.GREATER_THAN_OR_EQUAL, Assert.Single(_validator.ValidatePropertyValue(x => x.Score, -1).Errors).ErrorCode);
            var failure = Assert.Single(_validator.ValidatePropertyValue(x => x.Score, 11).Errors);
            Assert.Equal((ErrorCodes.LESS_THAN_OR_EQUAL, "Score must be less than or equal to 10", (object)11),
                (failure.ErrorCode, failure.ErrorMessage, failure.AttemptedValue));
        }

        [Fact]
        public void EnumAndFlagsRules()
        {
            Assert.True(_validator.ValidatePropertyValue(x => x.Color, Color.Green).IsValid);
            // The default IsInEnum message names both the value and the enum type.
            Assert.Equal("3 is not a valid value of type Color", Assert.Single(_validator.ValidatePropertyValue(x => x.Color, (Color)3).Errors).ErrorMessage);
            Assert.True(_validator.ValidatePropertyValue(x => x.Access, Access.Read | Access.Delete).IsValid);
            // Read combined with the undefined bit 8 fails, and zero fails because no member
            // equals zero.
            Assert.Equal(ErrorCodes.IS_IN_ENUM, Assert.Single(_validator.ValidatePropertyValue(x => x.Access, Access.Read | (Access)8).Errors).ErrorCode);
            Assert.False(_validator.ValidatePropertyValue(x => x.Access, (Access)0).IsValid);
            Assert.True(_validator.ValidatePropertyValue(x => x.Bits, Bits.Low | Bits.High).IsValid);
        }

        [Fact]
        public void WhenDecidesWithAnInstanceAndRunsWithoutOne()
        {
            // With an instance, IsMember decides whether NotEmpty runs; without one, the rule runs
            // and the message gains a line asking whether a context instance was given.
            Assert.False(_validator.ValidatePropertyValue(x => x.MemberCode, "", new Person { IsMember = true }).IsValid);
            Assert.True(_validator.ValidatePropertyValue(x => x.MemberCode, "", new Person { IsMember = false }).IsValid);

            var failure = Assert.Single(_validator.ValidatePropertyValue(x => x.MemberCode, "").Errors);
            Assert.Equal("MemberCode must not be blank" + Environment.NewLine
                + "!! The Rule contains When. Was a context instance defined for the validation call ?", failure.ErrorMessage);
        }

        [Fact]
        public void WhenCoversOnlyTheValidatorsBeforeIt()
        {
            var validator = new FluentPropertyValidator<Person>();
            // Each When guards the validators before it, so NotNull needs both IsMember and Age >
            // 0, while MaximumLength after the conditions always runs. IsMember with Age 0 skips
            // NotNull, so null passes; Age 1 makes null fail. "abc" fails MaximumLength alone,
            // without the When warning.
            validator.RuleFor(x => x.Name).NotNull().When(p => p.IsMember).When(p => p.Age > 0).MaximumLength(2);
            Assert.True(validator.ValidatePropertyValue(x => x.Name, null, new Person { IsMember = true }).IsValid);
            Assert.False(validator.ValidatePropertyValue(x => x.Name, null, new Person { IsMember = true, Age = 1 }).IsValid);
            Assert.Equal("Name length must be 2 or less", Assert.Single(validator.ValidatePropertyValue(x => x.Name, "abc").Errors).ErrorMessage);
        }

        [Fact]
        public void ValidateAndThrow()
        {
            // On success the result is returned; with a Person whose IsMember is false the
            // MemberCode rule is skipped.
            Assert.True(_validator.ValidatePropertyValueAndThrow(x => x.Name, "Bob").IsValid);
            Assert.True(_validator.ValidatePropertyValueAndThrow(x => x.MemberCode, "", new Person()).IsValid);

            var exception = Assert.Throws<PropertyValidationException>(() => _validator.ValidatePropertyValueAndThrow(x => x.Name, ""));
            // Message puts each failure on its own line as " -- Property: message" after
            // "Validation failed: ", and FailuresList gives the code per property.
            Assert.Equal("Validation failed: " + Environment.NewLine + " -- Name: Name must not be blank", exception.Message);
            Assert.Equal("Validation failures in the exception:" + Environment.NewLine + " - property <Name>: failure code <NOT_EMPTY>",
                exception.FailuresList);
            Assert.Single(exception.Errors);
        }

        [Fact]
        public void ExceptionListsEveryFailure()
        {
            var exception = Assert.Throws<PropertyValidationException>(
                () => _validator.ValidatePropertyValueAndThrow(x => x.Name, "Administrator", new Person()));
            var nl = Environment.NewLine;
            // Both Name failures appear in rule order in the message and in FailuresList.
            Assert.Equal($"Validation failed: {nl} -- Name: Name length must be 5 or less{nl} -- Name: Name failed custom predicate validation",
                exception.Message);
            Assert.EndsWith($"<MAXIMUM_LENGTH>{nl} - property <Name>: failure code <PREDICATE>", exception.FailuresList);
        }

        [Fact]
        public void ObjectStateAcrossValidations()
        {
            // A new result reports not valid even though no errors are recorded yet.
            var state = new ObjectValidationResult<Person>(_validator);
            Assert.False(state.IsValid);

            state.ValidatePropertyValue(x => x.Name, "");
            state.ValidatePropertyValue(x => x.Age, 7, new Person());
            // ValidationErrors is keyed by property name in the order the failures were first
            // recorded.
            Assert.Equal(new[] { "Name", "Age" }, state.ValidationErrors.Keys);

            // A passing value removes the Name entry, but Age still fails, so IsValid stays false.
            state.ValidatePropertyValue(x => x.Name, "Bob");
            Assert.False(state.IsValid);
            Assert.Equal(ErrorCodes.GREATER_THAN_OR_EQUAL, Assert.Single(state.ValidationErrors["Age"]).ErrorCode);

            // A new failing value replaces the earlier failures for Age instead of adding to them,
            // and a passing value clears the last entry and makes the result valid.
            state.ValidatePropertyValue(x => x.Age, 100);
            Assert.Equal(ErrorCodes.LESS_THAN_OR_EQUAL, Assert.Single(state.ValidationErrors["Age"]).ErrorCode);
            state.ValidatePropertyValue(x => x.Age, 30);
            Assert.True(state.IsValid);
            Assert.Empty(state.ValidationErrors);
        }

        [Fact]
        public void CallersOwnValidators()
        {
            var validator = new OwnRulesValidator();
            Assert.True(validator.ValidatePropertyValue(x => x.Age, 4).IsValid);
            var odd = Assert.Single(validator.ValidatePropertyValue(x => x.Age, 3).Errors);
            Assert.Equal((ErrorCodes.PREDICATE, "Age must be even"), (odd.ErrorCode, odd.ErrorMessage));
            var spaced = Assert.Single(validator.ValidatePropertyValue(x => x.Name, "A B").Errors);
            Assert.Equal((ErrorCodes.PREDICATE, "Name holds a space"), (spaced.ErrorCode, spaced.ErrorMessage));
        }

        [Fact]
        public void OwnValidatorOnANullableMemberAndMisuse()
        {
            var validator = new FluentPropertyValidator<Person>();
            // An int validator set on the int? member skips null, and WithMessage overrides its
            // default template, so 3 gives "odd 3".
            validator.RuleFor(x => x.Score).SetValidator(new EvenValidator()).WithMessage("odd {ValidatedValue}");
            Assert.True(validator.ValidatePropertyValue(x => x.Score, null).IsValid);
            Assert.Equal("odd 3", Assert.Single(validator.ValidatePropertyValue(x => x.Score, 3).Errors).ErrorMessage);

            // SetValidator rejects null, and a member expression wrapped in a cast makes
            // validation throw a plain Exception.
            Assert.Throws<ArgumentNullException>(() => validator.RuleFor(x => x.Name).SetValidator(null));
            Assert.Throws<Exception>(() => _validator.ValidatePropertyValue(x => (long)x.Age, 1L));
        }

        [Fact]
        public void AssertionsForCallersTests()
        {
            // Each chained assertion checks the failures found by the previous step, and When
            // filters them with a predicate.
            _validator.ShouldHaveValidationErrorFor(x => x.Name, "")
                .WithErrorCode(ErrorCodes.NOT_EMPTY)
                .WithErrorMessage("Name must not be blank")
                .When(failure => failure.PropertyName == "Name");
            _validator.ShouldNotHaveValidationErrorFor(x => x.Name, "Bob");
            _validator.ShouldHaveValidationErrorFor(x => x.MemberCode, "", new Person { IsMember = true });
            _validator.ShouldNotHaveValidationErrorFor(x => x.MemberCode, "", new Person());
            // A TestValidationResult wraps an existing result, and the argument-free
            // ShouldHaveValidationErrorFor returns its failures.
            Assert.Single(new TestValidationResult<Person>(_validator.ValidatePropertyValue(x => x.Age, 7)).ShouldHaveValidationErrorFor());
        }

        [Fact]
        public void AssertionsThrowOnAMismatch()
        {
            var none = Assert.Throws<ValidationTestException>(() => _validator.ShouldHaveValidationErrorFor(x => x.Name, "Bob"));
            // When no failure is found, the exception carries a fixed message and null Errors.
            Assert.Equal(("Expected a validation error but found none", null), (none.Message, none.Errors));

            var some = Assert.Throws<ValidationTestException>(() => _validator.ShouldNotHaveValidationErrorFor(x => x.Name, ""));
            Assert.Single(some.Errors);

            // Code and message mismatches report the expected and actual values, and an unmatched
            // When predicate gives a fixed message.
            var code = Assert.Throws<ValidationTestException>(() => _validator.ShouldHaveValidationErrorFor(x => x.Name, "").WithErrorCode(ErrorCodes.NULL));
            Assert.Equal("Expected an error code of 'NULL'. Actual error code was 'NOT_EMPTY'", code.Message);
            var message = Assert.Throws<ValidationTestException>(() => _validator.ShouldHaveValidationErrorFor(x => x.Name, "").WithErrorMessage("x"));
            Assert.Equal("Expected an error message of 'x'. Actual message was 'Name must not be blank'", message.Message);
            var predicate = Assert.Throws<ValidationTestException>(() => _validator.ShouldHaveValidationErrorFor(x => x.Name, "").When(f => false));
            Assert.Equal("Expected validation result was not matched", predicate.Message);
        }
    }
}
