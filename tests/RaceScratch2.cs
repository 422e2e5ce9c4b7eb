using System; using System.IO; using System.Linq; using UnityEngine; using Xunit; using Xunit.Abstractions;
[Collection("Engine")]
public class RaceScratch2 : RaceEngineTests {
	readonly ITestOutputHelper o; readonly StringWriter sw = new StringWriter();
	public RaceScratch2(ITestOutputHelper o) { this.o = o; Engine.Log = sw; }
	[Fact] public void Dump() {
		var sys = typeof(RaceEngineTests).GetMethod("StartRace", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).Invoke(this, new object[]{6, 3, new HorseTable.ABI[0]}) as RACESYSTEM;
		for (int f = 0; f < 60*200 && sys.GetCurrentState() < Define.RaceState.FINISHED; f++) { Engine.Frame(); sys.Process(0); if (f % 600 == 0) o.WriteLine("f"+f+" d="+CHorseMove.Instance().GetDist(0).ToString("0")+" spd="+CHorseSpeed.Instance().GetRunSpd(0).ToString("0")+" curve="+CHorseRender.Instance().GetCurve(0)+" x="+CHorseMove.Instance().GetX_far(0)); }
		o.WriteLine("state " + sys.GetCurrentState() + " t0=" + CProcessUnit.Instance().GetGoalTime(0) + " pace=" + CPace.Instance().GetPaceDetails() + " maxcurve=" + CHorseRender.Instance().GetMaxCurve(0));
		var t = sw.ToString(); o.WriteLine(string.Join("\n", t.Split('\n').Where(l => !l.Contains("PlaySEFade")).Take(30)));
	}
}
