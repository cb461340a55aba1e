/*
 * Prompts for a password at the console, wraps it with a username in a NetworkCredential, and
 * initialises a session against the given realm. It then keeps the session open until Enter is
 * pressed. Main passes the command-line arguments to the constructor, which runs the whole flow.
 */
using System;
using System.Net;
using System.Security;

namespace GarnoNia.Nirvana.Samples
{
    public class RXPasswordAuthentication
    {
        string url;
        string username;
        NetworkCredential credentials;

        bool showPassword;

        public RXPasswordAuthentication(string rname, string username, string mechPrefs)
        {
            url = rname;
            this.username = username;
            // The mechanism preference goes into the environment before start() runs, so it is in
            // place when the session is created and initialised.
            if (mechPrefs != null)
            {
                Environment.SetEnvironmentVariable("Nirvana.sasl.client.mechanism", mechPrefs);
            }
            start();
        }

        void start()
        {
            using (var session = new Um.RX.Application.Session(url))
            {
                using (var password = readPassword())
                {
                    credentials = new NetworkCredential(username, password);
                }
                session.Settings.Credentials = credentials;

                // The credentials are assigned before Initialize, so the session has them when it
                // starts.
                session.Initialize();

                Console.WriteLine("Session initialised. Press <Enter> to close");
                Console.ReadLine();
                Console.WriteLine("Exiting the application");
            }
        }

        SecureString readPassword()
        {
            var password = new SecureString();
            Console.WriteLine("Enter UM realm password, press <Enter> when finished");

            // While showPassword is false, its default, ReadKey intercepts each key so the typed
            // characters are not echoed.
            var key = Console.ReadKey(!showPassword);
            while (key.Key != ConsoleKey.Enter)
            {
                // A backspace on an empty password falls through to the control-character check
                // and is ignored.
                if (key.Key == ConsoleKey.Backspace && password.Length > 0)
                {
                    password.RemoveAt(password.Length - 1);
                }
                else if (!char.IsControl(key.KeyChar))
                {
                    password.AppendChar(key.KeyChar);
                }
                key = Console.ReadKey(!showPassword);
            }
            return password;
        }

        static void Main(string[] args)
        {
            // Expects the realm URL and the username; a third argument, if present, becomes the
            // mechanism preference.
            new RXPasswordAuthentication(args[0], args[1], (args.Length > 2 ? args[2] : null));
        }

    }
}
