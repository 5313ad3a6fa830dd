using System;

namespace DesignSkinEditor.Models
{
    /// <summary>
    /// A skin: the Single and Multiple items, saved as script, stylesheet, images and preview
    /// page under the SKINS folder, and edited through a temporary copy.
    /// </summary>
    public interface ISkin
    {
        string Name { get; set; }
        ISkinItem Single { get; set; }
        ISkinItem Multiple { get; set; }
        Exception LastException { get; }
        string TempDirectory { get; }
        string ToCSS();
        bool Save();
        bool Delete();
        string GeneratePreview();
    }

    /// <summary>
    /// The skin of one question type, single or multiple.
    /// </summary>
    public interface ISkinItem : IJavaScriptSerializer, ICloneable<ISkinItem>
    {
        string Name { get; }
        ISkinItemOptions Image { get; set; }
        ISkinItemOptions Class { get; set; }
        ISkinItemOptions Style { get; set; }
        string ToCSS(string SkinName);
    }

    /// <summary>
    /// One kind of option of a skin item (Image, Class or Style): its flags and the definition
    /// of each state.
    /// </summary>
    public interface ISkinItemOptions : IJavaScriptSerializer
    {
        string Name { get; }
        bool Enable { get; set; }
        bool Over { get; set; }
        bool Press { get; set; }
        string DefinitionOn { get; set; }
        string DefinitionOff { get; set; }
        string DefinitionOver { get; set; }
        string DefinitionPress { get; set; }
    }
}
