/*
 * Writes one pass record into the PassTimes table of the database named by the passdb connection
 * string, opening a new connection for each call.
 */
using System.Configuration;
using Model;
using Npgsql;

namespace BLL
{
    public class PassTimeBLL
    {
        public void InsertPassTime(PassTimesInfo passTimeInfo) // insert one row into PassTimes
        {
            // Both the connection and the command are disposed when the block ends, even when the
            // insert throws.
            using (NpgsqlConnection conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["passdb"].ConnectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand("INSERT INTO PassTimes (GSId, StatusId, StartTime, EndTime) VALUES (@gsId, @statusId, @startTime, @endTime)", conn))
            {
                // Each value binds by name to its matching @ placeholder.
                cmd.Parameters.AddWithValue("gsId", passTimeInfo.GSId);
                cmd.Parameters.AddWithValue("statusId", passTimeInfo.StatusId);
                cmd.Parameters.AddWithValue("startTime", passTimeInfo.StartTime);
                cmd.Parameters.AddWithValue("endTime", passTimeInfo.EndTime);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
