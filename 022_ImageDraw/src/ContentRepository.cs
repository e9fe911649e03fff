/*
 * Stores binary content with its content type in a SQL Server table and reads it back by id; the
 * connection string and the table and column names come from application settings. The static
 * constructor loads these settings when the class is first used, and LoadSettings can be called
 * again to reload them. SaveContent inserts a row, ContentExists tests whether a row exists, and
 * WriteContentToResponse streams a row's type and bytes to an HTTP response. Each query passes the
 * id as a parameter and wraps each name in square brackets.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;

internal sealed class ContentRepository
{
	private static string _connectionString = string.Empty;
	/// <summary>
	/// The four name fields hold escaped names, ready to be placed between square brackets in SQL
	/// text.
	/// </summary>
	private static string _tableName = string.Empty;
	private static string _contentTypeFldName = string.Empty;
	private static string _imageFldName = string.Empty;
	private static string _idFldName = string.Empty;

	static ContentRepository()
	{
		LoadSettings();
	}

	internal static void LoadSettings()
	{
		_connectionString = ConfigurationManager.ConnectionStrings[ConfigurationManager.AppSettings[ResourceStrings.GetString(-684615052)]].ConnectionString;
		// AppSettings returns null for an absent key, and EscapeName passes null through, so a
		// missing name leaves its field null for AreSettingsMissing to report.
		_tableName = EscapeName(ConfigurationManager.AppSettings[ResourceStrings.GetString(-684615125)]);
		_contentTypeFldName = EscapeName(ConfigurationManager.AppSettings[ResourceStrings.GetString(-684614965)]);
		_imageFldName = EscapeName(ConfigurationManager.AppSettings[ResourceStrings.GetString(-684614941)]);
		_idFldName = EscapeName(ConfigurationManager.AppSettings[ResourceStrings.GetString(-684615015)]);
	}

	/// <summary>
	/// Doubles each closing bracket so the name cannot end the [ ] delimiter early. For example,
	/// "a]b" becomes "a]]b".
	/// </summary>
	private static string EscapeName(string name)
	{
		return name == null ? null : name.Replace("]", "]]");
	}

	/// <summary>
	/// True when any of the five settings is null or empty; an empty name would produce invalid SQL
	/// such as "[]".
	/// </summary>
	internal static bool AreSettingsMissing()
	{
		return _connectionString == null || _connectionString.Length == 0 ||
			 _tableName == null || _tableName.Length == 0 ||
			 _contentTypeFldName == null || _contentTypeFldName.Length == 0 ||
			 _imageFldName == null || _imageFldName.Length == 0 ||
			 _idFldName == null || _idFldName.Length == 0;
	}

	internal static void WriteContentToResponse(HttpContext context, string id)
	{
		SqlConnection cnn = new SqlConnection(_connectionString);
		try
		{
			string sql = "SELECT [" + _contentTypeFldName + "], [" + _imageFldName + "] FROM [" + _tableName + "] WHERE [" + _idFldName + "] = @ID";
			SqlCommand cmd = new SqlCommand(sql, cnn);
			cmd.Parameters.Add(new SqlParameter("@ID", id));

			cnn.Open();
			// SequentialAccess streams the image column instead of buffering the whole row, so
			// columns must be read in order: content type (0) before bytes (1).
			SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SequentialAccess);
			if (reader.Read())
			{
				context.Response.ContentType = reader.GetString(0);
				// prepare buffer
				byte[] buffer = new byte[1024];
				// prepare index
				long dataIndex = 0;
				// prepare size of bytes read
				long readSize = 0;
				// read all the bytes from the Binary Field
				while((readSize = reader.GetBytes(1, dataIndex, buffer, 0, 1024)) == 1024)
				{
					context.Response.BinaryWrite(buffer);
					dataIndex += 1024;
				}
				// send the final part
				byte[] bufferTemp = new byte[readSize];
				// For a 2500-byte image, two full 1024-byte chunks are written first and readSize
				// is then 452, so only those 452 bytes are copied. When the length is an exact
				// multiple of 1024, the last read returns 0 and an empty array is written.
				Array.Copy(buffer, 0, bufferTemp, 0, readSize);
				context.Response.BinaryWrite(bufferTemp);
			}
		}
		finally
		{
			cnn.Dispose();
		}
	}


	/// <summary>
	/// Counts every matching row but only compares the count with zero, so one or more rows gives
	/// true.
	/// </summary>
	internal static bool ContentExists(string id)
	{
		int countResults = 0;
		SqlConnection cnn = new SqlConnection(_connectionString);
		try
		{
			string sql = "SELECT [" + _contentTypeFldName + "] FROM [" + _tableName + "] WHERE [" + _idFldName + "] = @ID";
			SqlCommand cmd = new SqlCommand(sql, cnn);
			cmd.Parameters.Add(new SqlParameter("@ID", id));

			cnn.Open();
			SqlDataReader reader = cmd.ExecuteReader();
			try
			{
				while(reader.Read())
				{
					countResults++;
				}
			}
			finally
			{
				if(reader != null)
					reader.Dispose();
			}
		}
		finally
		{
			cnn.Dispose();
		}

		bool imageExists = false;
		if(countResults > 0)
			imageExists = true;

		return imageExists;

	}



	/// <summary>
	/// Inserts a new row with all three values as parameters; it makes no existence check of its
	/// own.
	/// </summary>
	internal static void SaveContent(string id, string contentType, byte[] imgBuffer)
	{
		SqlConnection cnn = new SqlConnection(_connectionString);
		try
		{
			string sql = "INSERT INTO [" + _tableName + "] ([" + _idFldName + "], [" + _contentTypeFldName + "], [" + _imageFldName + "]) " +
				"VALUES (@ID, @CNTTYPE, @IMAGE)";
			SqlCommand cmd = new SqlCommand(sql, cnn);
			cmd.Parameters.Add(new SqlParameter("@ID", id));
			cmd.Parameters.Add(new SqlParameter("@CNTTYPE", contentType));
			cmd.Parameters.Add(new SqlParameter("@IMAGE", imgBuffer));

			cnn.Open();
			cmd.ExecuteNonQuery();
		}
		finally
		{
			cnn.Dispose();
		}

	}

}
