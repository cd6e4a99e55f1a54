using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Xunit;

// Runs the program itself (Host.dll, built beside the tests) as a child process on a script of commands.
public static class HostRun
{
	/// <summary>A fresh data folder (PlayerPrefs, the NCMB store) for one player.</summary>
	public static string NewData()
	{
		return Directory.CreateTempSubdirectory("eraser").FullName;
	}

	/// <summary>Writes an NCMB store file at path with this ServerData row, this Rate row's fields and these Ranking rows.</summary>
	public static string Store(string path, int version, int status, string message, string rate, string ranking)
	{
		File.WriteAllText(path, "{\"ServerData\":[{\"android_version\":" + version + ",\"android_message\":\"" + message + "\",\"android_status\":" + status
			+ "}],\"Rate\":[{" + rate + "}],\"Ranking\":[" + ranking + "]}");
		return path;
	}

	/// <summary>A player's script: registers as name, presses Battle, closes the ad pop-up, waits wait seconds in the
	/// connect window, then then.</summary>
	public static string Player(string name, float wait, string then)
	{
		return "wait 1\nclick Battle\nwait 1.5\ntype Name " + name + "\nclick Register\nwait 2\nclick Battle\nwait 2\nclick Close\nwait " + wait + "\n" + then;
	}

	/// <summary>`dotnet Host.dll --data DATA OPTIONS SCRIPT`; its standard output. A non-zero exit or a run longer than
	/// 90 s fails the test with the standard error.</summary>
	public static async Task<string> RunAsync(string data, string script, params string[] options)
	{
		string file = Path.Combine(data, "script-" + Guid.NewGuid().ToString("N") + ".txt");
		File.WriteAllText(file, script, Encoding.UTF8);
		var info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			StandardOutputEncoding = Encoding.UTF8, StandardErrorEncoding = Encoding.UTF8, UseShellExecute = false,
		};
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
		info.ArgumentList.Add("--data");
		info.ArgumentList.Add(data);
		foreach (string option in options) info.ArgumentList.Add(option);
		info.ArgumentList.Add(file);
		using (Process process = Process.Start(info))
		{
			process.StandardInput.Close();
			Task<string> output = process.StandardOutput.ReadToEndAsync(), error = process.StandardError.ReadToEndAsync();
			Task exited = process.WaitForExitAsync();
			if (await Task.WhenAny(exited, Task.Delay(TimeSpan.FromSeconds(90))) != exited)
			{
				process.Kill(true);
				Assert.Fail("the program did not end within 90 s\n" + await output + await error);
			}
			if (process.ExitCode != 0) Assert.Fail("the program exited with " + process.ExitCode + "\n" + await error + await output);
			return await output;
		}
	}

	public static string Run(string data, string script, params string[] options)
	{
		return RunAsync(data, script, options).GetAwaiter().GetResult();
	}

	/// <summary>What each `show` printed, in order (the lines after it, up to the next command).</summary>
	public static List<string> Shows(string output)
	{
		var shows = new List<string>();
		StringBuilder current = null;
		foreach (string line in output.Split('\n'))
		{
			if (line.StartsWith("> "))
			{
				if (current != null) shows.Add(current.ToString());
				current = line.TrimEnd() == "> show" ? new StringBuilder() : null;
			}
			else if (current != null) current.AppendLine(line.TrimEnd());
		}
		if (current != null) shows.Add(current.ToString());
		return shows;
	}

	/// <summary>A loopback port with nothing listening on it.</summary>
	public static int FreePort()
	{
		var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	/// <summary>The relay (PhotonServer.dll, built beside the tests) on a free loopback port, for a using block: Option is
	/// the host's --relay value, ReadLine reads what the relay prints; Dispose kills it.</summary>
	public sealed class Relay : IDisposable
	{
		readonly Process process;
		public readonly string Option;

		public Relay()
		{
			int port = FreePort();
			var info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
			info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "PhotonServer.dll"));
			info.ArgumentList.Add("--port");
			info.ArgumentList.Add(port.ToString());
			process = Process.Start(info);
			Assert.StartsWith("Photon relay listening", ReadLine());
			Option = "127.0.0.1:" + port;
		}

		public string ReadLine() { return process.StandardOutput.ReadLine(); }

		public void Dispose() { process.Kill(); process.Dispose(); }
	}
}
