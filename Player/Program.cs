// The start's command: `dotnet run --project Player [frames]` runs the program from its first scene
// (30 frames a second; by default until the lobby opens, or 3000 frames).
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 3000;
        using (PlayerHost host = new PlayerHost())
        {
            host.Start();
            host.Run(() => args.Length == 0 && PlayerHost.OpenScene() == "Lobby", frames);
        }
        return 0;
    }
}
