using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// In-run panel with the playing level's goals: the briefing at the start of a run, then the same
/// lines with the goals met so far marked, as the result dialog marks them.
/// </summary>
public class LevelTaskNotifySprite : TaskDialogControl {

	public void InitTaskAndAwardData(bool isStart){
		levelIndex = ObscuredPrefs.GetInt ("PLAY_SMALL_LEVEL", 1);
		dialogType = isStart ? 1 : 0;
		InitTaskAndAwardData ();
		gameObject.SetActive (true);
	}
}
