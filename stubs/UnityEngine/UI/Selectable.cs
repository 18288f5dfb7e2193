// Part of a plain stand-in for Unity (UnityEngine.UI): the base of the UI controls a player works.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
    }
}
