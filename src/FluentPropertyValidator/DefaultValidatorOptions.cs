using System;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// DefaultValidatorOptions
    /// </summary>
    public static class DefaultValidatorOptions
    {
        /// <summary>
        /// Define a error message to be used if the validation fails
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder">IRuleBuilder</param>
        /// <param name="errorMessage">error message</param>
        /// <returns>IRuleBuilder</returns>
        public static IRuleBuilder<T, TProperty> WithMessage<T, TProperty>
            (this IRuleBuilder<T, TProperty> ruleBuilder, string errorMessage)
        {
            // Must follow a validator call. It targets the last component added, and there is none
            // before the first validator.
            ruleBuilder.Rule.CurrentComponent.SetErrorMessage (errorMessage);
            return ruleBuilder;
        }

        /// <summary>
        /// When is used to control whether to apply the validation rule based on the value of a property to
        /// another property on the same entity.
        /// If When is being used, you'll need to provide the context in the call to PropertyValidator.ValidateAndThrow.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="ruleBuilder">IRuleBuilder</param>
        /// <param name="predicate">Condition</param>
        /// <returns></returns>
        public static IRuleBuilder<T, TProperty> When<T, TProperty>
            (this IRuleBuilder<T, TProperty> ruleBuilder, Func<T, bool> predicate)
        {
            // Applies to all validators added so far on this rule. Example: RuleFor(x =>
            // x.A).NotNull().When(p).MaximumLength(5) makes only NotNull conditional.
            ruleBuilder.Rule.ApplyCondition (ctx => predicate (ctx.InstanceForContext));
            return ruleBuilder;
        }
    }
}
