/*
 * Gives static helpers over SqlClient that run a query into a DataTable, optionally binding
 * parameters read from a grid, test that a connection string opens, and list the column names a
 * query returns. Each call opens and disposes its own connection. Errors reach the caller, except
 * in TestConnection when asked to return false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Microsoft.VisualBasic.CompilerServices;
using System.Linq;

namespace Valtatia.ExLabel
{
	public class SQLAccess
    {

        public SQLAccess()
        {            
        }

		/// <summary>
		/// Fills every row of the result. A query with no rows yields a table with its columns and
		/// no rows.
		/// </summary>
		public static DataTable GetTable(string strConnection, string strSQL)
        {
			DataTable dt = new DataTable();

			try
            {
				using (SqlConnection objConn = new SqlConnection(strConnection))
				{
					objConn.Open();
					using (SqlCommand objCmd = new SqlCommand(strSQL, objConn))
                    {
						using (SqlDataAdapter objAdapter = new SqlDataAdapter(objCmd))
                        {
							objAdapter.Fill(dt);
						}
                    }
					objConn.Close();
				}	
			}
			catch(Exception ex)
            {
				throw ex;
            }

			return dt;
        }

		public static DataTable GetTable(string strConnection, string strSQL, DataGridView dgParams)
		{
			DataTable dt = new DataTable();

			try
			{
				using (SqlConnection objConn = new SqlConnection(strConnection))
				{
					objConn.Open();
					using (SqlCommand objCmd = new SqlCommand(strSQL, objConn))
					{
						if (dgParams != null)
						{
							foreach (DataGridViewRow objRow in dgParams.Rows)
							{
								// Rows whose name cell is null are skipped, such as a grid's blank
								// new row.
								if ((objRow.Cells["Parameter Name"].Value != null))
                                {
									objCmd.Parameters.Add("@" + objRow.Cells["Parameter Name"].Value, SqlDbType.VarChar).Value = objRow.Cells["Parameter Value"].Value;
                                }
							}
						}

						using (SqlDataAdapter objAdapter = new SqlDataAdapter(objCmd))
						{
							objAdapter.Fill(dt);
						}
					}
					objConn.Close();
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			return dt;
		}

		/// <summary>
		/// Returns true if the connection opens. On failure it throws by default, or returns false
		/// when blnReturnError is false.
		/// </summary>
		public static bool TestConnection(string strConnection, bool blnReturnError = true)
        {
			bool blnSucceed = false;
			try
			{
				using (SqlConnection objConn = new SqlConnection(strConnection))
				{
					objConn.Open();
					objConn.Close();
					blnSucceed = true;
				}
			}
			catch (Exception ex)
			{
				if (blnReturnError) throw ex;
				blnSucceed = false;
			}

			return blnSucceed;
		}

		public static List<string> GetTableFields(string strConnection, string strSQL, List<string> lstParams)
		{
			List<string> lstFields = new List<string>();
			DataTable dt = new DataTable();

			try
			{
				using (SqlConnection objConn = new SqlConnection(strConnection))
				{
					objConn.Open();
					using (SqlCommand objCmd = new SqlCommand(strSQL, objConn))
					{
						foreach (var strParam in lstParams)
						{
							if ((strParam != null))
							{
								objCmd.Parameters.Add("@" + strParam, SqlDbType.VarChar).Value = DBNull.Value;
							}
						}

						using (SqlDataAdapter objAdapter = new SqlDataAdapter(objCmd))
						{
							objAdapter.FillSchema(dt, SchemaType.Source);
						}
					}
					objConn.Close();
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

			// Names come back in result-column order.
			lstFields = dt.Columns.Cast<DataColumn>().Select(i => i).Select(i => i.ColumnName).ToList();

			return lstFields;
		}
	}
}
