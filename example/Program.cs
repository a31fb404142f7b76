/*
 * Runs three console demos. The first checks single values against the Product entity's rules. The
 * second validates whole commands whose members are mapped onto those entity rules. The third
 * prints output from the name, title-abbreviation and week-boundary helpers, and each validation
 * run writes its validity and every failure's code and message.
 */
using System;
using FluentValidation;
using GalriMex.Platform.Common;
using GalriMex.Platform.Common.Extensions;
using GalriMex.Platform.FluentPropertyValidator;

var entityValidator = new ProductValidator();
foreach (var name in new[] { "Lamp", "" })
{
    // Only the rules registered for Name run, with no Product instance, so the empty string fails
    // NotEmpty while the Quantity rule is never consulted.
    var result = entityValidator.ValidatePropertyValue(x => x.Name, name);
    Console.WriteLine($"Product.Name '{name}': valid = {result.IsValid}");
    foreach (var failure in result.Errors)
        Console.WriteLine($"  {failure.ErrorCode}: {failure.ErrorMessage}");
}

var commandValidator = new AddProductValidator();
// The second command fails because Quantity 0 is checked by the entity's GreaterThanOrEqualTo(1)
// rule through the mapping in AddProductValidator.
foreach (var command in new[] { new AddProduct { Title = "Lamp", Quantity = 3 }, new AddProduct { Title = "Lamp", Quantity = 0 } })
{
    var result = commandValidator.Validate(command);
    Console.WriteLine($"AddProduct quantity {command.Quantity}: valid = {result.IsValid}");
    foreach (var failure in result.Errors)
        Console.WriteLine($"  {failure.ErrorCode}: {failure.ErrorMessage}");
}

Console.WriteLine($"Full name: {NameFormatters.GetFullName(" Ann ", "Lee")}; title: {"Product Manager".ToTextTitleAbbreviation()}");
Console.WriteLine($"Week of {new DateTime(2026, 12, 9):yyyy-MM-dd}: {new DateTime(2026, 12, 9).StartOfWeek():yyyy-MM-dd} to {new DateTime(2026, 12, 9).EndOfWeek():yyyy-MM-dd}");

public class Product
{
    public string Name { get; set; }
    public int Quantity { get; set; }
}

public class ProductValidator : FluentPropertyValidator<Product>
{
    public ProductValidator()
    {
        RuleFor(x => x.Name).NotEmpty().MaximumLength(20);
        // WithMessage replaces the default text of the validator just before it, and
        // {PropertyName} and {ValidatedValue} are filled from the member and the checked value, so
        // 0 gives "Quantity must be at least 1, not 0".
        RuleFor(x => x.Quantity).GreaterThanOrEqualTo(1).WithMessage("{PropertyName} must be at least 1, not {ValidatedValue}");
    }
}

public class AddProduct
{
    public string Title { get; set; }
    public int Quantity { get; set; }
}

public class AddProductValidator : AbstractPropertyValidatorExtension<AddProduct, ProductValidator, Product>
{
    public AddProductValidator()
    {
        // Title is checked with every rule registered for Product.Name.
        RuleFor(c => c.Title, e => e.Name);
        RuleFor(c => c.Quantity, e => e.Quantity);
    }
}
