/*
 * Saves, deletes and lists rows of a caller-named category table by formatting SQL text and
 * running it through DbHelper.DbConn; the table name and filter are inserted as given.
 */
using System;
using System.Text;
using SQLData;
using System.Data;
namespace BizCom
{
	public class CategoryService
	{
		public static void SaveCategory(String table,string name,int id)
		{
			StringBuilder sql = new StringBuilder();
			// Null becomes empty, and O'Brien is written as O''Brien so the quote stays inside the
			// literal.
			string safeName = (name ?? "").Replace("'", "''");
			// A positive id updates that row; zero or less inserts a new one.
			if (id > 0)
				sql.AppendFormat("update {0} set name='{1}' where id={2} ;", table,  safeName, id);
			else
			{
				sql.AppendFormat("insert into {0}(name) values('{1}') ;", table,  safeName);
			};
            DbHelper.DbConn.ExecuteNonQuery(sql.ToString());
		}
		public static void DelCategory(String table, int id)
		{
			string sqlText = string.Format("delete from {0} where id={1} ;", table,  id);
            DbHelper.DbConn.ExecuteNonQuery(sqlText);
		}
		public static DataTable GetCategory(string table, string where)
		{
			string sqlText = "";
			if (where == "")
				sqlText = string.Format("select * from {0}  ;", table);
			else
				sqlText = string.Format("select * from {0} where {1} ;", table, where);
			return DbHelper.DbConn.ExecuteDataset(sqlText).Tables[0];
		}
	}
}
