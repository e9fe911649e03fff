namespace Neodynamic.WinRT
{
    /// <summary>
    /// Used to specify the Facing Identification Mark (FIM) pattern
    /// </summary>
    public enum FIM
    {
        /// <summary>
        /// FIM patterns A to D.
        /// </summary>
        A,
        B,
        C,
        D
    }
    /// <summary>
    /// Used to specify the Data Structures that are officially supported by the ISBT128 standard
    /// </summary>
    public enum Isbt128DataStructure
    {
        /// <summary>
        /// DS001 to DS026 follow the numbering of the data structures.
        /// </summary>
        DS001,
        DS002,
        DS003,
        DS004,
        DS005,
        DS006,
        DS007,
        DS008,
        DS009,
        DS010,
        DS011,
        DS012,
        DS013,
        DS014,
        DS015,
        DS016,
        DS017,
        DS018,
        DS019,
        DS020,
        DS021,
        DS022,
        DS023,
        DS024,
        DS025,
        DS026
    }

}
