/// <summary>
/// Lazily created singleton with a private constructor and no other members.
/// </summary>
public class GameFlowManager
{
	private static GameFlowManager instance;
	
	private GameFlowManager()
	{}
	     
     public static GameFlowManager Instance
     {
         get
         {
        	if (instance == null)
         	{
             	instance = new GameFlowManager();
         	}
         	return instance;

     	}
	}
}
