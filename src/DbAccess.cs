/*
 * Wraps one open SQLite connection. It builds SQL text from table, column and comparison arrays,
 * and passes every value as a numbered parameter. Each public method builds its statement,
 * sometimes through Where and Set, and hands it to ExecuteQuery, which runs it and returns the
 * single reader held in a field. Because the next statement closes that reader, a caller must
 * finish reading one result before issuing another. CloseSqlConnection releases the reader,
 * command and connection.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
/*
 * SQLite 存档的读写；值一律作为参数传入，表名、列名和比较符来自代码
 */
public class DbAccess
{
    private SqliteConnection dbConnection;
    private SqliteCommand dbCommand;
    private SqliteDataReader reader;

    public DbAccess(string connectionString)
    {
        dbConnection = new SqliteConnection(connectionString);
        dbConnection.Open();
    }

    // 执行一条语句，values 依次为 @p0、@p1……；先关掉上一次查询的 reader
    private SqliteDataReader ExecuteQuery(string sql, List<string> values)
    {
        if (reader != null)
        {
            // Only one reader is open at a time. A reader handed out earlier is closed here, so it
            // can't be read after the next call.
            reader.Close();
        }
        dbCommand = dbConnection.CreateCommand();
        dbCommand.CommandText = sql;
        for (int i = 0; i < values.Count; i++)
        {
            // Value i binds to @p followed by i, so values must come in the same order as the
            // parameter numbers in the SQL.
            dbCommand.Parameters.Add(new SqliteParameter("@p" + i, values[i]));
        }
        reader = dbCommand.ExecuteReader();
        return reader;
    }

    // "c0 op0 @pN AND c1 op1 @pN+1 ..."，值加入 values
    private static string Where(string[] col, string[] operation, string[] values, List<string> args)
    {
        List<string> conditions = new List<string>();
        for (int i = 0; i < col.Length; i++)
        {
            // Numbering starts at args.Count, so these conditions continue after any parameters
            // already added. col, operation and values are read by the same index.
            conditions.Add(col[i] + " " + operation[i] + " @p" + args.Count);
            args.Add(values[i]);
        }
        return string.Join(" AND ", conditions);
    }

    private static string Set(string[] cols, string[] colsValues, List<string> args)
    {
        List<string> sets = new List<string>();
        for (int i = 0; i < cols.Length; i++)
        {
            // Uses the same numbering as Where. For example, UpdateInto with cols {a, b} gives "a
            // = @p0, b = @p1", and its key condition then uses @p2.
            sets.Add(cols[i] + " = @p" + args.Count);
            args.Add(colsValues[i]);
        }
        return string.Join(", ", sets);
    }

    public SqliteDataReader CreateTable(string name, string[] col, string[] colType)
    {
        List<string> cols = new List<string>();
        for (int i = 0; i < col.Length; i++)
        {
            cols.Add(col[i] + " " + colType[i]);
        }
        return ExecuteQuery("CREATE TABLE IF NOT EXISTS " + name + " (" + string.Join(", ", cols) + ")", new List<string>());
    }

    // 按建表时列的顺序插入
    public SqliteDataReader InsertInto(string tableName, string[] values)
    {
        List<string> names = new List<string>();
        for (int i = 0; i < values.Length; i++)
        {
            // One placeholder per value and no column list, so the values must cover every column
            // in table order.
            names.Add("@p" + i);
        }
        return ExecuteQuery("INSERT INTO " + tableName + " VALUES (" + string.Join(", ", names) + ")", new List<string>(values));
    }

    // items 为 null 时取全部列
    public SqliteDataReader SelectWhere(string tableName, string[] items, string[] col, string[] operation, string[] values)
    {
        List<string> args = new List<string>();
        string select = items == null ? "*" : string.Join(", ", items);
        return ExecuteQuery("SELECT " + select + " FROM " + tableName + " WHERE " + Where(col, operation, values, args), args);
    }

    public SqliteDataReader SelectWhereByOrder(string tableName, string[] col, string[] operation, string[] values, string[] orderBy, bool ascending)
    {
        List<string> args = new List<string>();
        // The direction is appended once after the joined list. For example, orderBy {a, b} with
        // ascending false gives "a, b DESC", which in SQL sorts only b descending and a in the
        // default ascending order.
        string order = string.Join(", ", orderBy) + (ascending ? " ASC" : " DESC");
        return ExecuteQuery("SELECT * FROM " + tableName + " WHERE " + Where(col, operation, values, args) + " ORDER BY " + order, args);
    }

    public SqliteDataReader UpdateInto(string tableName, string[] cols, string[] colsValues, string selectKey, string selectValue)
    {
        List<string> args = new List<string>();
        string set = Set(cols, colsValues, args);
        // The single key column is compared with "=" through Where, numbered after the SET
        // parameters.
        string where = Where(new string[] { selectKey }, new string[] { "=" }, new string[] { selectValue }, args);
        return ExecuteQuery("UPDATE " + tableName + " SET " + set + " WHERE " + where, args);
    }

    public SqliteDataReader UpdateWhere(string tableName, string[] cols, string[] colsValues, string[] whereCols, string[] whereOps, string[] whereValues)
    {
        List<string> args = new List<string>();
        string set = Set(cols, colsValues, args);
        return ExecuteQuery("UPDATE " + tableName + " SET " + set + " WHERE " + Where(whereCols, whereOps, whereValues, args), args);
    }

    public SqliteDataReader ReadFullTable(string tableName)
    {
        return ExecuteQuery("SELECT * FROM " + tableName, new List<string>());
    }

    public void CloseSqlConnection()
    {
        // Each field is set to null after it is released, so a second call finds nothing left to
        // close.
        if (reader != null)
        {
            reader.Close();
            reader = null;
        }
        if (dbCommand != null)
        {
            dbCommand.Dispose();
            dbCommand = null;
        }
        if (dbConnection != null)
        {
            dbConnection.Close();
            dbConnection = null;
        }
    }
}
