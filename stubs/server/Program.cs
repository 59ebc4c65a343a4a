// Game-server stand-in: answers the game's POST /crossy and POST /account form requests on
// loopback from the data files beside it (data/crossy.json, data/accounts.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class Program
{
    static JObject crossy;
    static List<JObject> accounts;

    public static int Main(string[] args)
    {
        if (args.Length < 1 || !int.TryParse(args[0], out int port))
        {
            Console.Error.WriteLine("usage: GameServer <port>");
            return 2;
        }
        string dataDir = Path.Combine(AppContext.BaseDirectory, "data");
        crossy = JObject.Parse(File.ReadAllText(Path.Combine(dataDir, "crossy.json")));
        accounts = ((JArray)JObject.Parse(File.ReadAllText(Path.Combine(dataDir, "accounts.json")))["Accounts"]).Cast<JObject>().ToList();

        var listener = new HttpListener();
        listener.Prefixes.Add("http://localhost:" + port + "/");
        listener.Start();
        Console.WriteLine("[server] listening on http://localhost:" + port + "/");
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try { Handle(ctx); }
            catch (Exception e) { Console.WriteLine("[server] error: " + e.Message); ctx.Response.Abort(); }
        }
    }

    static void Handle(HttpListenerContext ctx)
    {
        string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
        Dictionary<string, string> form = ReadForm(ctx.Request);
        int status = 200;
        JObject reply;
        if (ctx.Request.HttpMethod != "POST") { status = 405; reply = Error("POST only"); }
        else if (path == "/crossy") reply = Crossy(form, ref status);
        else if (path == "/account") reply = Account(form, ref status);
        else { status = 404; reply = Error("no such endpoint"); }

        Console.WriteLine("[server] " + ctx.Request.HttpMethod + " " + path + " " +
                          string.Join("&", form.Select(kv => kv.Key + "=" + kv.Value)) + " -> " + status);
        byte[] body = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.ContentLength64 = body.Length;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }

    static Dictionary<string, string> ReadForm(HttpListenerRequest req)
    {
        var form = new Dictionary<string, string>();
        if (!req.HasEntityBody) return form;
        string text;
        using (var reader = new StreamReader(req.InputStream, Encoding.UTF8)) text = reader.ReadToEnd();
        foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
            form[key] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return form;
    }

    static JObject Error(string message) { return new JObject { ["error"] = message }; }

    static string Get(Dictionary<string, string> form, string key)
    {
        return form.TryGetValue(key, out string v) ? v : null;
    }

    // order=getCustom1, designListNum=M, lvlNm=N (both 1-based).
    static JObject Crossy(Dictionary<string, string> form, ref int status)
    {
        if (Get(form, "order") != "getCustom1") { status = 400; return Error("unknown order"); }
        var lists = (JObject)crossy["DesignLists"];
        JObject level = null;
        if (int.TryParse(Get(form, "lvlNm"), out int n) && n >= 1 && Get(form, "designListNum") is string m
            && lists[m] is JArray list && n <= list.Count)
            level = (JObject)list[n - 1];
        if (level == null)
            return new JObject { ["GameInfo"] = "", ["Design"] = "", ["BundleInfo"] = null };
        return new JObject
        {
            ["GameInfo"] = crossy["GameInfo"].ToString(Formatting.None),
            ["Design"] = level.ToString(Formatting.None),
            ["BundleInfo"] = crossy["BundleInfo"].DeepClone()
        };
    }

    // order=checkDevice, deviceId=D  |  order=emailLogin, email=E
    static JObject Account(Dictionary<string, string> form, ref int status)
    {
        List<JObject> found;
        switch (Get(form, "order"))
        {
            case "checkDevice":
                string device = Get(form, "deviceId") ?? "";
                found = accounts.Where(a => (string)a["DeviceId"] == device).ToList();
                break;
            case "emailLogin":
                string email = (Get(form, "email") ?? "").Trim();
                found = accounts.Where(a => string.Equals((string)a["Email"], email, StringComparison.OrdinalIgnoreCase)).Take(1).ToList();
                break;
            default:
                status = 400;
                return Error("unknown order");
        }
        JObject last = found.LastOrDefault();
        return new JObject
        {
            ["AccountCount"] = found.Count,
            ["UserId"] = last == null ? "" : (string)last["UserId"],
            ["Email"] = last == null ? "" : (string)last["Email"],
            ["Profile"] = last == null ? "" : last["Profile"].ToString(Formatting.None)
        };
    }
}
