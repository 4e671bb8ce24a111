// Stand-in for Livet's NotificationObject (Livet is not served by the package registry):
// only what DralaRia calls, written from its callers.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Livet
{
    /// <summary>
    /// INotifyPropertyChanged whose change is named by a lambda: RaisePropertyChanged(() => Prop).
    /// </summary>
    public class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(MemberName(propertyExpression)));
        }

        /// <summary>
        /// The name of the member that the lambda reads, looking through the conversion that a
        /// value-type member gets when the lambda is typed to object.
        /// </summary>
        internal static string MemberName(LambdaExpression propertyExpression)
        {
            Expression body = propertyExpression.Body;
            if (body is UnaryExpression unary && unary.NodeType == ExpressionType.Convert)
            {
                body = unary.Operand;
            }
            if (!(body is MemberExpression member))
            {
                throw new ArgumentException("The lambda must read a property.", nameof(propertyExpression));
            }
            return member.Member.Name;
        }
    }
}
