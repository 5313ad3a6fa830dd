namespace DesignSkinEditor.Models
{
    /// <summary>
    /// An object that writes itself as javascript code.
    /// </summary>
    public interface IJavaScriptSerializer
    {
        string ToJavaScript();
    }

    /// <summary>
    /// An object that gives a copy of itself.
    /// </summary>
    public interface ICloneable<T>
    {
        T GetCopy();
    }
}
