using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
namespace Neodynamic.SDK.Barcode;

struct MaxiCodeParams
{
    public int PrimaryLength;

    public int DataLength;

    public int SymbolMode;

    public char CodeSet;
}

interface IIterator
{
    bool MoveNext();

    object Current();

    void Reset();
}

interface ITypedEnumerator<T0> : IIterator, IReleasable
{
    /// <summary>
    /// Redeclares Current with the element type; code holding only an IIterator gets object.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    T0 Current();
}

interface ITypedEnumerable<T0> : IEnumerableSource
{
    ITypedEnumerator<T0> GetEnumerator();
}

interface IReleasable
{
    void Release();
}

interface IEnumerableSource
{
    IIterator GetIterator();
}
