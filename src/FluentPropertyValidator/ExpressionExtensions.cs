/*
 * Resolves a lambda such as x => x.Address.Street to the member it reads last, here Street, so
 * rules and lookups can key on that member. Only a chain of member accesses that starts at the
 * lambda parameter qualifies. Anything else gives null.
 */
using System.Linq.Expressions;

namespace GalriMex.Platform.FluentPropertyValidator
{
    /// <summary>
    /// ExpressionExtensions
    /// </summary>
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Get Member Name
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static System.Reflection.MemberInfo? GetMember<T, TProperty> (this Expression<System.Func<T, TProperty>> expression)
        {
            // Strips one wrapping conversion, such as the boxing a lambda typed to object adds,
            // before requiring a member access.
            var memberExpression = RemoveUnary (expression.Body) as MemberExpression;

            if (memberExpression == null)
            {
                return null;
            }

            var currentExpression = memberExpression.Expression;
            // Walks x.A.B down to its root, unwrapping one conversion at each level.
            while (true)
            {
                currentExpression = RemoveUnary (currentExpression);

                if (currentExpression != null &&
                    currentExpression.NodeType == ExpressionType.MemberAccess)
                {
                    currentExpression = ((MemberExpression)currentExpression).Expression;
                }
                else
                    break;
            }

            // A static member or a captured variable ends at null or a constant rather than at the
            // parameter, and is rejected.
            if (currentExpression == null || currentExpression.NodeType != ExpressionType.Parameter)
            {
                return null;
            }

            return memberExpression.Member;
        }

        /// <summary>
        /// Remove any unary items.
        /// </summary>
        /// <param name="toUnwrap"></param>
        /// <returns></returns>
        private static Expression? RemoveUnary (Expression? toUnwrap)
        {
            if (toUnwrap is UnaryExpression)
                return ((UnaryExpression)toUnwrap).Operand;

            return toUnwrap;
        }
    }
}
