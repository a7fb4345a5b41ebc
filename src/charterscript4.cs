/// <summary>
/// The pedestrians' walker: it walks as charterscript2 does.
/// </summary>
public class charterscript4 : charterscript2 {
}
