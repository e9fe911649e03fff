// Unicode properties that CharTables keeps per character (its tables are filled nowhere in the
// sources, as the fields' comments say). Only the values its lookups name are declared.

internal enum CharEntry { Unassigned }

internal enum CharRecord { Default }

internal enum CharFlag { EsDiagonal }

internal enum CharFormat { Default }
