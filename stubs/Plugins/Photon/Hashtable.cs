// Stand-in for Photon's ExitGames.Client.Photon.Hashtable (a Dictionary<object, object>), which one
// file names in a using alias.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
    }
}
