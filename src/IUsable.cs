/// <summary>
/// A kitchen station that the player uses with what is in the hands (null for empty hands).
/// </summary>
public interface IUsable
{
	bool CanUse(Ingridient ingridient);
	Ingridient Use(Ingridient ingridient);
}
