/*
 * Nested interfaces that declare sets of Assign overloads taking single values or pairs of
 * numbers, booleans, characters, strings, dates and time spans, each in a plain and a nullable
 * form. The pair interfaces build on INumericPairSetter, so an implementer of any of them must
 * also accept every numeric pair. IBoolPairSetter and IDateTimePairSetter each reach
 * INumericPairSetter twice, once directly and once through another interface, and C# merges these
 * into one requirement. The outer sealed class has no members of its own.
 */
using System;

internal sealed class OperatorOverloads
{
    public interface IBoolSetter
    {
        void Assign(bool value);

        void Assign(bool? value);
    }

    /// <summary>
    /// An implementer needs every numeric pair overload, plus the string, char, DateTime and
    /// TimeSpan pairs from IOrderedValuePairs, in addition to the two boolean overloads.
    /// </summary>
    public interface IBoolPairSetter : IOrderedValuePairs, INumericPairSetter
    {
        void Assign(bool first, bool second);

        void Assign(bool? first, bool? second);
    }

    /// <summary>
    /// Declares the same two signatures as IBoolPairSetter but has no base interfaces, so it can be
    /// implemented alone.
    /// </summary>
    public interface IBoolPairAssigner
    {
        void Assign(bool first, bool second);

        void Assign(bool? first, bool? second);
    }

    public interface IDateTimeSpanSetter : INumericPairSetter
    {
        void Assign(DateTime first, TimeSpan second);

        /// <summary>
        /// IOrderedValuePairs also declares the TimeSpan pair, so a class that implements both
        /// interfaces satisfies the two declarations with one public method.
        /// </summary>
        void Assign(TimeSpan first, TimeSpan second);

        void Assign(DateTime? first, TimeSpan? second);

        void Assign(TimeSpan? first, TimeSpan? second);
    }

    /// <summary>
    /// Unlike INumericPairSetter, this interface has no unsigned overloads, so a uint argument
    /// binds to Assign(long).
    /// </summary>
    public interface INumericSetter
    {
        void Assign(int value);

        void Assign(long value);

        void Assign(float value);

        void Assign(double value);

        void Assign(decimal value);

        void Assign(int? value);

        void Assign(long? value);

        void Assign(float? value);

        void Assign(double? value);

        void Assign(decimal? value);
    }

    public interface INumericPairSetter
    {
        void Assign(int first, int second);

        void Assign(uint first, uint second);

        void Assign(long first, long second);

        void Assign(ulong first, ulong second);

        void Assign(float first, float second);

        void Assign(double first, double second);

        void Assign(decimal first, decimal second);

        void Assign(int? first, int? second);

        void Assign(uint? first, uint? second);

        void Assign(long? first, long? second);

        void Assign(ulong? first, ulong? second);

        void Assign(float? first, float? second);

        void Assign(double? first, double? second);

        void Assign(decimal? first, decimal? second);
    }

    public interface IOrderedValuePairs : INumericPairSetter
    {
        void Assign(string first, string second);

        void Assign(char first, char second);

        void Assign(DateTime first, DateTime second);

        void Assign(TimeSpan first, TimeSpan second);

        void Assign(char? first, char? second);

        void Assign(DateTime? first, DateTime? second);

        void Assign(TimeSpan? first, TimeSpan? second);
    }

    /// <summary>
    /// Its DateTime pair matches the one in IOrderedValuePairs, but this interface does not inherit
    /// that interface or its string and char pairs.
    /// </summary>
    public interface IDateTimePairSetter : IDateTimeSpanSetter, INumericPairSetter
    {
        void Assign(DateTime first, DateTime second);

        void Assign(DateTime? first, DateTime? second);
    }
}
