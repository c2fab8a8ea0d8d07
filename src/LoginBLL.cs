using System;
using System.Configuration;
using Npgsql;

namespace BLL
{
    // Served over Remoting at tcp://HOST:8085/LoginBLL, see ServerApplication.exe.config.
    public class LoginBLL : MarshalByRefObject
    {
        public static bool loggedIn; // set by the first good login; StkProcess reads nothing before it

        public bool Login(string userName, string password) // true when Users holds that user with that password
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["passdb"].ConnectionString))
            using (NpgsqlCommand cmd = new NpgsqlCommand("SELECT COUNT(*) FROM Users WHERE UserName = @userName AND Password = @password", conn))
            {
                cmd.Parameters.AddWithValue("userName", userName);
                cmd.Parameters.AddWithValue("password", password);
                conn.Open();
                if ((long)cmd.ExecuteScalar() == 0)
                {
                    return false;
                }
            }
            loggedIn = true;
            return true;
        }
    }
}
