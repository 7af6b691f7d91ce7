/// <summary>
/// Who speaks a scenario dialog: ScenarioDisplay.SetText takes the value as the index of the
/// dialog's header sprite, dialog_top1 or dialog_top2 (None has no header).
/// </summary>
public enum DialogCharacter
{
    None,
    Character1,
    Character2
}
