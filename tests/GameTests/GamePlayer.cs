using System.Diagnostics;
using System.Text.Json.Nodes;

/// <summary>
/// Runs the game as a player would: the console player in its own process, with empty (or given)
/// prefs, typed commands on standard input; keeps what it printed and the prefs it saved.
/// </summary>
public sealed class GamePlayer
{
    public string Output { get; private set; } = "";
    public string Log { get; private set; } = "";
    public string PrefsPath { get; }
    public string WorkDir { get; }

    public GamePlayer(JsonObject prefs = null)
    {
        WorkDir = Directory.CreateTempSubdirectory("game").FullName;
        PrefsPath = Path.Combine(WorkDir, "prefs.json");
        if (prefs != null) File.WriteAllText(PrefsPath, prefs.ToJsonString());
    }

    /// <summary>A saved game: past the first launch, left two minutes ago.</summary>
    public static GamePlayer Returning(int level = 2, JsonObject more = null)
    {
        var prefs = new JsonObject
        {
            ["CurLevelKey"] = level,
            ["OfflineTimeSaveKey"] = DateTime.UtcNow.AddMinutes(-2).ToString(),
            ["CurDialyTimeStrSaveKey"] = DateTime.Today.ToString(),
            ["CurTutorialStepKey"] = 5,
        };
        foreach (var kv in more ?? new JsonObject()) prefs[kv.Key] = kv.Value?.DeepClone();
        return new GamePlayer(prefs);
    }

    /// <summary>Saved dates are written as the game writes them: in the invariant culture.</summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void SaveInvariant() => System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

    /// <summary>Plays the commands; `language` (as "de_DE") is the device language the game runs in.</summary>
    public GamePlayer Play(string commands, string screen = null, string language = null)
    {
        var psi = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Player.dll")}\" --prefs \"{PrefsPath}\"" + (screen == null ? "" : " --screen " + screen))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            WorkingDirectory = WorkDir, StandardOutputEncoding = System.Text.Encoding.UTF8,
        };
        if (language != null) { psi.Environment["LANG"] = language + ".UTF-8"; psi.Environment.Remove("LC_ALL"); }
        using var p = Process.Start(psi);
        var err = p.StandardError.ReadToEndAsync();
        foreach (var command in commands.Split("; "))
        {
            // "away S": the player leaves the game alone for S real seconds (the clock the game reads).
            if (command.StartsWith("away ")) { Thread.Sleep(TimeSpan.FromSeconds(double.Parse(command[5..]))); continue; }
            p.StandardInput.WriteLine(command);
            p.StandardInput.Flush();
        }
        p.StandardInput.Close();
        Output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Log = err.Result;
        Assert.DoesNotContain("Exception", Log);
        return this;
    }

    public JsonObject Prefs => JsonNode.Parse(File.ReadAllText(PrefsPath)).AsObject();
    public int Int(string key, int fallback = 0) => Prefs[key]?.GetValue<int>() ?? fallback;
    public string Str(string key) => Prefs[key]?.GetValue<string>();

    /// <summary>The screens that `show` printed, in order.</summary>
    public string[] Screens => Output.Split("== screen ==").Skip(1).Select(s => s.Split("== end ==")[0]).ToArray();

    /// <summary>The text a `show` (by default the last) printed at the object whose path ends with name.</summary>
    public string Text(string name, int screen = -1)
    {
        var screens = Screens;
        var lines = screens[screen < 0 ? screens.Length + screen : screen].Split('\n');
        var line = lines.LastOrDefault(l => l.Split(": ")[0].EndsWith(name));
        return line?.Substring(line.IndexOf(": ") + 2);
    }

    public bool Shows(string name, int screen = -1) => Text(name, screen) != null;
}
