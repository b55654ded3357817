/*
 * Checks the drawing, timing and profiling helpers through what the SceneTest base captures in
 * console and logs, and checks that awaiting a web request operation resumes on completion. Drawn
 * keeps only the captured "DrawLine" lines and clears the buffer, so each assertion sees only the
 * lines of the call just before it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TordeRel;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class DiagnosticsTests : SceneTest
{
    string[] Drawn()
    {
        var lines = console.ToString().Split('\n').Where(l => l.StartsWith("DrawLine")).ToArray();
        console.GetStringBuilder().Clear();
        return lines;
    }

    [Fact]
    public void DebugHelperDrawsItsLines()
    {
        DebugHelper.DrawX(Vector3.zero, Vector3.forward, 2, Color.red, 3);
        var x = Drawn();
        Assert.Equal(2, x.Length);
        // A size 2 cross at the origin gives two lines, the first the diagonal from (-1,-1,0) to
        // (1,1,0); the trailing 3 is the duration passed in.
        Assert.Equal("DrawLine (-1.00, -1.00, 0.00) -> (1.00, 1.00, 0.00) RGBA(1.000, 0.000, 0.000, 1.000) 3s", x[0]);
        // Four points give three segments; a single point gives none.
        DebugHelper.DrawLines(Color.red, 0, Vector3.zero, Vector3.up, Vector3.right, Vector3.one);
        Assert.Equal(3, Drawn().Length);
        DebugHelper.DrawLines(Color.red, 0, Vector3.one);
        Assert.Empty(Drawn());
        DebugHelper.DrawCircle(Color.red, 0, Vector3.zero, Vector3.right, Vector3.up, 1, 8);
        Assert.Equal(8, Drawn().Length);
        DebugHelper.DrawCircle(Color.red, 0, Vector3.zero, Vector3.forward, 1, 6);
        Assert.Equal(6, Drawn().Length);
        DebugHelper.DrawCircle(default, 0, Vector3.zero, Vector3.right, 1, 4);
        var circle = Drawn();
        Assert.Equal(4, circle.Length);
        // For radius 1 the test only checks that every segment mentions "1.00", also with the
        // normal reversed below.
        Assert.All(circle, l => Assert.Contains("1.00", l));
        DebugHelper.DrawCircle(default, 0, Vector3.zero, new Vector3(-1, 0, 0), 1, 4);
        Assert.All(Drawn(), l => Assert.Contains("1.00", l));
    }

    [Fact]
    public void MeasureTimeLogsAndProfileEndsItsSampleOnce()
    {
        using (TordeRelProfiling.MeasureTime("Load")) { }
        Assert.Matches(@"^Log: Load \d+$", Assert.Single(logs));
        var sample = TordeRelProfiling.Profile("Physics");
        sample.Dispose();
        // Disposing twice must end the sample only once; a GameObject argument adds its name,
        // giving "Draw go".
        sample.Dispose();
        TordeRelProfiling.Profile("Draw", new GameObject("go")).Dispose();
        Assert.Equal(new[] { "Profiler sample Physics:", "Profiler sample Draw go:" },
            Regex.Matches(console.ToString(), "Profiler sample [^:]*:").Select(m => m.Value));
    }

    [Fact]
    public void MeasureTimeWarnsOnRestartAndOnStopWhenStopped()
    {
        var timer = TordeRelProfiling.MeasureTime("Load");
        timer.Start("Save {0} ms");
        timer.Stop();
        timer.Dispose();
        timer.Stop();
        // MeasureTime already runs a watch, so Start warns; Stop logs the format with the
        // milliseconds in {0}; Dispose and the second Stop add one warning between them, and
        // digits are replaced by N.
        Assert.Equal("Warning: Stopwatch already running!|Log: Save N ms|Warning: Watch was not running!",
            Regex.Replace(string.Join("|", logs), @"\d+", "N"));
    }

    [Fact]
    public void AwaitResumesWhenTheRequestCompletes()
    {
        int resumed = 0;
        async Task Wait(UnityWebRequestAsyncOperation o) { await o; resumed++; }
        var op = new UnityWebRequestAsyncOperation();
        var task = Wait(op);
        Assert.Equal(0, resumed);
        // Completing the operation resumes the awaiting method before Complete returns; awaiting
        // one that is already complete finishes without waiting.
        Host.Complete(op);
        Assert.True(task.IsCompletedSuccessfully);
        var done = new UnityWebRequestAsyncOperation();
        Host.Complete(done);
        Assert.True(Wait(done).IsCompletedSuccessfully);
        Assert.Equal(2, resumed);
    }
}
