/// <summary>
/// Two choice modes: predominant or probable.
/// </summary>
public enum ChoiceType
{
    Predominant,
    Probable,
}
