// Part of a plain stand-in for Unity (UnityEngine.UI): a Graphic that a mask can clip.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic, IClippable, IMaskable
    {
    }
}
