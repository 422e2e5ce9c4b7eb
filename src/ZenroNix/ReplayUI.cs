/// <summary>
/// Race UI object that runs the base Start and then disables its own Update.
/// </summary>
public class ReplayUI : RaceUIObject {
    private void Start() {
        base.Start();
        enabled = false;
    }

    private void Update() {
    }
}
