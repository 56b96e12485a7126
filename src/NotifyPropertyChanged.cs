/*
 * Base for view models that raise PropertyChanged with the name taken from a lambda such as () =>
 * Value, so the string follows the property.
 */
using System;
using System.ComponentModel;

namespace TalraVex
{
	public abstract class NotifyPropertyChanged : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression)
		{
			// A body that is not a plain member access raises nothing.
			if (propertyExpression.Body.NodeType == System.Linq.Expressions.ExpressionType.MemberAccess)
			{
				var memberExpression = propertyExpression.Body as System.Linq.Expressions.MemberExpression;
				string propertyName = memberExpression.Member.Name;
				RaisePropertyChanged(propertyName);
			}
		}

		private void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
