using GalriMex.Platform.FluentPropertyValidator;
using System;
using System.Linq.Expressions;

namespace FluentValidation
{
    /// <summary>
    /// Validator for a command whose properties are checked against the rules of an entity validator.
    /// </summary>
    /// <typeparam name="TCommand"></typeparam>
    /// <typeparam name="TEntityValidator"></typeparam>
    /// <typeparam name="TEntity"></typeparam>
    public abstract class AbstractPropertyValidatorExtension<TCommand, TEntityValidator, TEntity> : AbstractValidator<TCommand>
        where TEntityValidator : IFluentPropertyValidator<TEntity>, new()
    {
        /// <summary>
        /// The new() constraint lets each command validator create its own entity validator. Entity
        /// rules are then looked up in it by member name.
        /// </summary>
        private readonly TEntityValidator _entityValidator = new TEntityValidator();

        /// <summary>
        /// Define a rule for a command property that applies the entity property's constraints.
        /// </summary>
        /// <typeparam name="TPropertyValue"></typeparam>
        /// <param name="commandPropertyExpression"></param>
        /// <param name="entityPropertyExpression"></param>
        /// <returns></returns>
        public IRuleBuilderOptionsConditions<TCommand, TPropertyValue> RuleFor<TPropertyValue>(
            Expression<Func<TCommand, TPropertyValue>> commandPropertyExpression,
            Expression<Func<TEntity, TPropertyValue>> entityPropertyExpression)
        {
            // Both expressions must have the same value type. Only the entity member's name is
            // used to find rules, so the command property may have a different name.
            return base.RuleFor(commandPropertyExpression).DomainConstraints(_entityValidator, entityPropertyExpression);
        }
    }
}
