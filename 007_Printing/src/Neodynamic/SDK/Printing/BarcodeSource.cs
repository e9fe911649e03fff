/*
 * Pairs a name that is not blank with an expression that is not null. The constructor throws
 * ArgumentNullException for either before storing anything, and the private setters leave no way
 * to change them afterwards.
 */
namespace Neodynamic.SDK.Printing
{
	using System;
	using System.Linq.Expressions;

	internal sealed class BarcodeSource
	{
		private Expression expression;
		private string name;

		public BarcodeSource(string name, Expression expression)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				throw new ArgumentNullException(ResourceStrings2.GetString(1460770302));
			}

			if (expression == null)
			{
				throw new ArgumentNullException(ResourceStrings2.GetString(1460770245));
			}

			this.SetExpression(expression);
			this.SetName(name);
		}

		public Expression GetExpression()
		{
			return this.expression;
		}

		private void SetExpression(Expression value)
		{
			this.expression = value;
		}

		public string GetName()
		{
			return this.name;
		}

		private void SetName(string value)
		{
			this.name = value;
		}
	}
}
