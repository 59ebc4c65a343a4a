using System;

/// <summary>
/// The game server's addresses; the base address comes from the GAME_SERVER_URL setting.
/// </summary>
public static class NetworkConfig
{
    public static string BaseUrl
    {
        get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://localhost:8088"; }
    }

    public static string CrossyUrl { get { return BaseUrl + "/crossy"; } }

    public static string AccountUrl { get { return BaseUrl + "/account"; } }
}
