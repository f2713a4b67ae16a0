/*
 * Tests the base library's conversion and process helpers; each process test runs its own renamed
 * copy of /bin/sleep, so lookups by process name see only that test's processes.
 */
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using JALBETRA.Base;
using Xunit;

public class Tests
{
  // a copy of sleep under a name that no other process has
  static string Sleep(string name)
  {
    // The process id plus the caller's suffix keeps names distinct across tests and concurrent
    // runs.
    string path = Path.GetTempPath() + "jb" + System.Environment.ProcessId + name;
    File.Copy("/bin/sleep", path, true);
    return path;
  }

  static bool IsRunning(string path)
  {
    return System.Diagnostics.Process.GetProcessesByName(Path.GetFileName(path)).Length > 0;
  }

  [Fact]
  public void ConvertIgnoresCulture()
  {
    // German culture uses a comma as its decimal separator, so these asserts pass only if Convert
    // ignores the current culture.
    CultureInfo.CurrentCulture = new CultureInfo("de-DE");
    Assert.Equal(1.5, Convert.ToDouble("1.5"));
    Assert.Equal("1.5", Convert.ToString(1.5));
    Assert.Equal("3.14", Convert.ToString(3.14159, 2));
  }

  [Fact]
  public void StartWaitsInWorkingDirWithArguments()
  {
    string dir = Directory.CreateTempSubdirectory().FullName;
    // The out file is written after a one-second sleep, so reading it right away works only if
    // Start waited for the command to finish.
    Assert.True(new Process().Start("sh", dir, "-c \"sleep 1; pwd > out\""));
    Assert.Equal(dir + "\n", File.ReadAllText(dir + "/out"));
  }

  [Fact]
  public void StartAnswersFalseForMissingProgram()
  {
    Assert.False(new Process().Start("no-such-program", ".", ""));
  }

  [Fact]
  public void StartNoWaitReturnsWhileRunning()
  {
    string path = Sleep("a");
    Assert.True(new Process().StartNoWait(path, ".", "2"));
    Assert.True(IsRunning(path));
  }

  [Fact]
  public void WaitToOMProcessEndWaitsForVariants()
  {
    string path = Sleep("b");
    new Process().StartNoWait(path, ".", "1");
    // The w32-suffixed copy runs a second longer than the plain one, which checks that the wait
    // also covers that variant.
    new Process().StartNoWait(Sleep("bw32"), ".", "2");
    Process.WaitToOMProcessEnd(Path.GetFileName(path));
    Assert.False(IsRunning(path) || IsRunning(path + "w32"));
  }

  [Fact]
  public async Task WaitForStartWaitsForProcess()
  {
    string path = Sleep("c");
    Task wait = Task.Run(() => Process.WaitForStart(Path.GetFileName(path)));
    await Task.Delay(500);
    Assert.False(wait.IsCompleted);
    new Process().StartNoWait(path, ".", "1");
    // The five-second timeout makes a missed start fail the test instead of hanging it.
    await wait.WaitAsync(System.TimeSpan.FromSeconds(5));
  }
}
