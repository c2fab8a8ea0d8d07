using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using BLL;
using Npgsql;
using Xunit;

namespace ServerApplication.Tests
{
    // Each test starts the built server, copied here with its config, on port 8085: one class, never in parallel.
    public class ServerTests
    {
        static ServerTests() // the server and the access file live in the output folder
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        static void WithServer(Action test) // start the server, run the test, stop it with Enter
        {
            Process server = Process.Start(new ProcessStartInfo("mono", "ServerApplication.exe")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            try
            {
                Assert.Equal("", server.StandardOutput.ReadLine());
                Assert.Equal(" StkProcess Is Activated", server.StandardOutput.ReadLine());
                Assert.Equal("Press Enter to stop Server", server.StandardOutput.ReadLine());
                test();
                server.StandardInput.WriteLine();
                Assert.True(server.WaitForExit(5000));
            }
            finally
            {
                if (!server.HasExited)
                {
                    server.Kill();
                }
            }
        }

        static object Sql(string sql, params object[] values) // values become @p0, @p1, ...
        {
            using (NpgsqlConnection conn = new NpgsqlConnection("Host=localhost;Database=passdb;Username=postgres;Password=postgres"))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                }
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        static bool Login(string password)
        {
            Sql("DELETE FROM Users WHERE UserName = @p0; INSERT INTO Users VALUES (@p0, @p1)", "test-user", "right");
            return ((LoginBLL)Activator.GetObject(typeof(LoginBLL), "tcp://localhost:8085/LoginBLL")).Login("test-user", password);
        }

        const string where = " FROM PassTimes WHERE StartTime < '2002-01-01'"; // the test's own rows, of 2001

        static string PassTimes(int count, int seconds) // the rows of 2001, once there are count or the time is up
        {
            for (int i = 0; i < seconds * 5 && (long)Sql("SELECT COUNT(*)" + where) < count; i++)
            {
                Thread.Sleep(200);
            }
            return (string)Sql("SELECT COALESCE(string_agg(GSId || ' ' || StatusId || to_char(StartTime, ' HH24-') || to_char(EndTime, 'HH24'), ',' ORDER BY Id), '')" + where);
        }

        [Fact]
        public void StartsAndStopsOnEnter()
        {
            WithServer(() => { });
        }

        [Fact]
        public void LoginIsTrueOnlyForTheRightPassword()
        {
            WithServer(() =>
            {
                Assert.False(Login("wrong"));
                Assert.True(Login("right"));
            });
        }

        [Fact]
        public void ImportsPairsAfterLoginAndAgainWhenTheTextChanges()
        {
            Sql("DELETE" + where);
            Directory.CreateDirectory("d:/temp-3");
            string file = "d:/temp-3/access.txt", text = "2001-01-01 08:00\n2001-01-01 09:00\n\n2001-01-01 10:00\n2001-01-01 11:00\n2001-01-01 12:00\n";
            File.WriteAllText(file, text, Encoding.UTF8); // with a byte order mark, and an empty line that is skipped
            WithServer(() =>
            {
                Assert.False(Login("wrong"));
                Assert.Equal("", PassTimes(1, 1)); // nothing is read before a good login
                Assert.True(Login("right"));
                Assert.Equal("1 1 08-09,1 1 10-11", PassTimes(2, 10));

                File.SetLastWriteTime(file, DateTime.Now.AddMinutes(1)); // same text, new write time
                Assert.Equal("1 1 08-09,1 1 10-11", PassTimes(3, 11));

                File.WriteAllText(file, text + "2001-01-01 13:00\n");
                File.SetLastWriteTime(file, DateTime.Now.AddMinutes(2));
                Assert.EndsWith(",1 1 12-13", PassTimes(5, 11));
            });
            File.Delete(file);
        }
    }
}
