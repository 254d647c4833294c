/*
 * Registers a SetIDPW console command that hands an ID and password to the login configuration,
 * logging only the ID.
 */
using UnityEngine;

public class DebugConsoleCommand 
{
	public DebugConsoleCommand()
	{
	}
	public static void RegisterCommand()
    {

        // Disable the console by default
        DebugConsole.IsOpen = false;
        DebugConsole.Instance.RegisterCommandCallback("SetIDPW", OnDebugCommandSetIDPW);
    }

    public static void OnDebugCommandSetIDPW(params string[] args)
    {
        // Any other argument count only logs the usage text and sets nothing.
        if (args.Length == 2)
        {
            string _sID = args[0];
            string _sPW = args[1];

            LoginUIEvent.SetConfigForIDPasswd(_sID, _sPW);
            Debug.Log("OnDebugCommandSetIDPW:SetIDPW, ID=" + _sID);
        }
        else
            Debug.Log("OnDebugCommandSetIDPW:SetIDPW [ID] [PW]");
    }
}
