using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Requests to the game server; replies come back on the game's frame loop.
/// </summary>
public class Server : MonoBehaviour
{
    private static readonly HttpClient Client = new HttpClient();

    /// <summary>
    /// Posts the keys and values (paired by index) as a form; the JSON reply is read into T.
    /// An HTTP failure calls back with status false and httpError true.
    /// </summary>
    public void PhpRequest<T>(string url, int timeout, Action<T, bool, bool> callback, bool logRequest, string[] keys, string[] values, bool logReply)
    {
        var form = new List<KeyValuePair<string, string>>();
        for (int i = 0; i < keys.Length; i++)
            form.Add(new KeyValuePair<string, string>(keys[i], values[i]));

        if (logRequest)
            Debug.Log("Request " + url + " " + string.Join("&", form.ConvertAll(x => x.Key + "=" + x.Value)));
        StartCoroutine(Request(url, timeout, callback, form, logReply));
    }

    private IEnumerator Request<T>(string url, int timeout, Action<T, bool, bool> callback, List<KeyValuePair<string, string>> form, bool logReply)
    {
        var content = new FormUrlEncodedContent(form);
        var cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeout));
        Task<string> task = Task.Run(async () => await (await Client.PostAsync(url, content, cancel.Token)).EnsureSuccessStatusCode().Content.ReadAsStringAsync());

        while (!task.IsCompleted)
            yield return null;

        if (task.IsFaulted || task.IsCanceled)
        {
            Debug.LogError("Request failed: " + url + " " + (task.Exception != null ? task.Exception.GetBaseException().Message : "timeout"));
            callback(default(T), false, true);
            yield break;
        }

        if (logReply)
            Debug.Log("Reply " + url + " " + task.Result);
        T result;
        try
        {
            result = JsonConvert.DeserializeObject<T>(task.Result);
        }
        catch (Exception e)
        {
            Debug.LogError("Bad reply from " + url + ": " + e.Message);
            callback(default(T), false, false);
            yield break;
        }
        callback(result, true, false);
    }
}
