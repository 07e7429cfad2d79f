/*
 * Checks that DownManager hands each fetched body to the callbacks queued with its URL. Each test
 * writes its body to a temporary file and passes that file as a file URI, so no network is needed.
 * The EngineHost collection keeps these tests from running in parallel with other engine tests,
 * and Reset clears state left by earlier tests.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("EngineHost")]
public class DownManagerTests
{
    static string WriteBody(string __strBody)
    {
        // The Guid makes each file name unique, so two bodies in one test never overwrite each
        // other.
        string path = Path.Combine(Path.GetTempPath(), "own1_down_" + System.Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllText(path, __strBody);
        return new System.Uri(path).AbsoluteUri;
    }

    [Fact]
    public void FetchedBodyGoesToTheCallbackQueuedForIt()
    {
        EngineHost.Reset();
        List<string> listGot = new List<string>();
        string urlA = WriteBody("{\"Result\":0}");
        string urlB = WriteBody("{\"Result\":7}");

        DownManager.AddDelegateCallback(EDownManagerType.API, urlA, false, item => listGot.Add("A:" + item.objDownloaded), null);
        DownManager.AddDelegateCallback(EDownManagerType.API, urlB, false, item => listGot.Add("B:" + item.objDownloaded), null);

        Assert.True(EngineHost.RunUntil(() => listGot.Count == 2, 600));
        // The order shows that callbacks fire in queue order, A before B, and that each one gets
        // the raw file text in objDownloaded.
        Assert.Equal(new[] { "A:{\"Result\":0}", "B:{\"Result\":7}" }, listGot);
    }

    [Fact]
    public void FailedFetchGoesToTheFailCallback()
    {
        EngineHost.Reset();
        string strFailed = null;
        // No file is written at this path, so the fetch must fail.
        string url = new System.Uri(Path.Combine(Path.GetTempPath(), "own1_missing_" + System.Guid.NewGuid().ToString("N"))).AbsoluteUri;

        DownManager.AddDelegateCallback(EDownManagerType.API, url, false, item => strFailed = "success?", item => strFailed = item.objDownloaded as string);

        Assert.True(EngineHost.RunUntil(() => strFailed != null, 600));
        // The failure path passes text beginning with ERROR through objDownloaded instead of
        // calling the success callback.
        Assert.StartsWith("ERROR", strFailed);
    }
}
