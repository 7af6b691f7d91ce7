/// <summary>
/// The kinds of characters: the workers (whose look is spruced up from worker to camel to
/// elephant) and the thief.
/// </summary>
public enum CharacterType
{
    CharacterType_Worker, CharacterType_Camel, CharacterType_Elephant, CharacterType_Thief
}
