using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TalraVex
{
	/// <summary>
	/// Runs a handler, with the source as its argument, each time the source raises a change of
	/// the property that the handler was registered for; the name comes from a lambda such as
	/// () =&gt; source.Name, as in NotifyPropertyChanged.
	/// </summary>
	public class PropertyChangedHandler
	{
		private readonly INotifyPropertyChanged source;
		private readonly Dictionary<string, Action<object>> handlers = new Dictionary<string, Action<object>>();

		public PropertyChangedHandler(INotifyPropertyChanged source)
		{
			this.source = source;
			this.source.PropertyChanged += OnPropertyChanged;
		}

		public void RegisterHandler<T>(System.Linq.Expressions.Expression<Func<T>> propertyExpression, Action<object> handler)
		{
			var memberExpression = propertyExpression.Body as System.Linq.Expressions.MemberExpression;
			handlers[memberExpression.Member.Name] = handler;
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Action<object> handler;
			if (handlers.TryGetValue(e.PropertyName, out handler))
				handler(source);
		}
	}
}
