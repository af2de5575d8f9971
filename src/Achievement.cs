/// <summary>
/// Holds one achievement's ID, name, description and a completion flag the constructor leaves
/// false.
/// </summary>
public class Achievement {

	public int			achieveID;
	public string		achieveName;
	public string		achieveDesc;
	
	public bool			achieveComplete;
	
	public Achievement(int ID, string Name, string Desc)
	{
		achieveID = ID;
		achieveName = Name;
		achieveDesc = Desc;
	}
}
