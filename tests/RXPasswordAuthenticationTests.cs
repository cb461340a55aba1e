/*
 * Runs the sample under a pseudo-terminal, types a password at its prompt, and checks that the
 * output has the sign-in line and the exit message but never the password.
 */
using System.Diagnostics;
using GarnoNia.Nirvana.Samples;
using Xunit;

public class RXPasswordAuthenticationTests
{
    [Theory]
    [InlineData("sample CRAM-MD5", "as sample using CRAM-MD5")]
    [InlineData("sample", "as sample using PLAIN")]
    public void SignsInWithoutShowingThePassword(string args, string signIn)
    {
        var dll = typeof(RXPasswordAuthentication).Assembly.Location;
        // script gives the child a terminal, so -q keeps it quiet, -e passes on the child's exit
        // code and /dev/null discards the typescript; stty -echo stops the terminal echoing the
        // typed password.
        var start = new ProcessStartInfo("script", new[] { "-qec", $"stty -echo; dotnet {dll} nsp://localhost:9000 {args}", "/dev/null" })
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using var sample = Process.Start(start)!;
        while (!sample.StandardOutput.ReadLine()!.Contains("Enter UM realm password")) { }
        // The terminal turns each \r into a newline for the reader, as pressing Enter would.
        sample.StandardInput.Write("s3cret\r\r");
        sample.StandardInput.Flush();
        var output = sample.StandardOutput.ReadToEnd();
        sample.WaitForExit();

        Assert.Contains("Signed in to nsp://localhost:9000 " + signIn, output);
        Assert.Contains("Exiting the application", output);
        Assert.DoesNotContain("s3cret", output);
    }
}
