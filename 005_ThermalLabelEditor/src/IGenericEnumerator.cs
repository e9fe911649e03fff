/*
 * Typed enumerator that adds a T0-returning Current to the untyped cursor and Reset.
 */
using System.Runtime.CompilerServices;

internal interface IGenericEnumerator<T0> : IPlainEnumerator, IDisposableResource
{
	[SpecialName]
    T0 Current();
}
