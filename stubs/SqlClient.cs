// Stand-in for SQL Server's System.Data.SqlClient: its names hand on to Npgsql, against PostgreSQL.
global using SqlConnection = Npgsql.NpgsqlConnection;
global using SqlCommand = Npgsql.NpgsqlCommand;
global using SqlDataAdapter = Npgsql.NpgsqlDataAdapter;

namespace System.Data.SqlClient { }
