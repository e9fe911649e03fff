/*
 * Walks an expression tree and throws SerializableBarcodeError on any instance method call whose
 * target is a Type or MemberInfo. It also throws on any member read declared by those types,
 * except the one whose name comes from the resource string.
 */
#pragma warning disable
using System;
using System.Linq.Expressions;
using System.Reflection;

internal sealed class RestrictedExpressionVisitor : ExpressionVisitor
{
    protected override Expression VisitMethodCall(MethodCallExpression node)
    {
        if (node.Object != null
            && (typeof(Type).IsAssignableFrom(node.Object.Type) || typeof(MemberInfo).IsAssignableFrom(node.Object.Type)))
            throw new SerializableBarcodeError();

        return base.VisitMethodCall(node);
    }

    protected override Expression VisitMember(MemberExpression node)
    {
        if ((typeof(Type).IsAssignableFrom(node.Member.DeclaringType) || typeof(MemberInfo).IsAssignableFrom(node.Member.DeclaringType))
            && node.Member.Name != ResourceStrings2.GetString(1460772059))
            throw new SerializableBarcodeError();

        return base.VisitMember(node);
    }
}
#pragma warning restore
