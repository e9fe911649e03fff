/*
 * Compiles an expression body into a delegate once, using the parameters of the supplied
 * BarcodeData as lambda parameters. It can then be called with named or positional arguments.
 * Positional values are paired by index with GetArguments and wrapped as named parameters. Named
 * arguments are matched by name to GetRows using the data's string comparison. Every Invoke
 * overload ends in InvokeDelegate. Compile2 and BuildExpression build new lambdas over the same
 * body with other parameter lists.
 */
using Neodynamic.SDK.Printing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.ExceptionServices;

internal sealed class CompiledExpression
{
    private readonly Expression _expression;
    private readonly BarcodeData _data;
    private readonly Delegate _compiled;

    internal CompiledExpression(Expression expression, BarcodeData data)
    {
        if (expression == null)
            throw new ArgumentNullException(ResourceStrings2.GetString(1460770163));
        if (data == null)
            throw new ArgumentNullException(ResourceStrings2.GetString(1460770118));

        _expression = expression;
        _data = data;

        // The delegate's parameter order is the order of GetParameters, so every value array later
        // passed to DynamicInvoke must follow that order.
        LambdaExpression lambda = Expression.Lambda(_expression, _data.GetParameters().Select(p => p.Parameter()).ToArray());
        _compiled = lambda.Compile();
    }

    public Expression GetExpression()
    {
        return _expression;
    }

    public bool IsCaseSensitive()
    {
        return _data.GetSettings().IsCaseSensitive();
    }

    public string GetName()
    {
        return _data.GetName();
    }

    public Type GetReturnType()
    {
        return _compiled.Method.ReturnType;
    }

    public IEnumerable<ExpressionParameter> GetParameters()
    {
        return _data.GetParameters();
    }

    public IEnumerable<ExpressionParameter> GetRows()
    {
        return _data.GetParameters();
    }

    public IEnumerable<ExpressionParameter> GetArguments()
    {
        return _data.GetArguments();
    }

    public IEnumerable<TypeDescriptor2> GetResults()
    {
        return _data.GetResults();
    }

    public IEnumerable<BarcodeSource> GetOptions()
    {
        return _data.GetSources();
    }

    public object Invoke()
    {
        return InvokeDelegate(new object[0]);
    }

    public object Invoke(ExpressionParameter[] arguments)
    {
        return Invoke((IEnumerable<ExpressionParameter>)arguments);
    }

    public object Invoke(IEnumerable<ExpressionParameter> arguments)
    {
        // Pairs each row parameter with every argument and keeps the pairs whose names match, so
        // the values come out in row order. For example, rows (a, b) with arguments (b=2, a=1)
        // give [1, 2]. A row with no match adds nothing and a duplicated name adds twice, so the
        // array can differ from the delegate's arity, and DynamicInvoke then throws.
        object[] values = GetRows()
            .SelectMany(p => arguments, (p, a) => new Pair2<ExpressionParameter, ExpressionParameter>(p, a))
            .Where(pair => pair.GetFirst().Name().Equals(pair.GetSecond().Name(), _data.GetSettings().GetStringComparison()))
            .Select(pair => pair.GetSecond().Value())
            .ToArray();
        return InvokeDelegate(values);
    }

    public object Invoke(object[] values)
    {
        List<ExpressionParameter> arguments = new List<ExpressionParameter>();
        ExpressionParameter[] parameters = GetArguments().ToArray();
        // A null values array skips the count check and produces an empty argument list.
        if (values != null)
        {
            if (parameters.Length != values.Length)
                throw new InvalidOperationException(ResourceStrings2.GetString(1460770125));

            for (int i = 0; i < values.Length; i++)
            {
                ExpressionParameter argument = new ExpressionParameter(parameters[i].Name(), parameters[i].ValueType(), values[i]);
                arguments.Add(argument);
            }
        }
        return Invoke(arguments);
    }

    private object InvokeDelegate(object[] values)
    {
        try
        {
            return _compiled.DynamicInvoke(values);
        }
        catch (TargetInvocationException ex)
        {
            if (ex.InnerException != null)
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
            throw;
        }
    }

    public override string ToString()
    {
        return GetName();
    }

    public TDelegate Compile2<TDelegate>(IEnumerable<ExpressionParameter> parameters)
    {
        return Expression.Lambda<TDelegate>(_expression, parameters.Select(p => p.Parameter()).ToArray()).Compile();
    }

    public Expression<TDelegate> BuildExpression<TDelegate>()
    {
        return Expression.Lambda<TDelegate>(_expression, GetArguments().Select(p => p.Parameter()).ToArray());
    }
}
