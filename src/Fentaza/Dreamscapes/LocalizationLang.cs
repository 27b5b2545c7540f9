using CodeBureau;

namespace Fentaza.Dreamscapes
{
    /// <summary>
    /// The languages of the dialogues. Each StringValue is the language code that I2 and the
    /// player data use for it.
    /// </summary>
    public enum LocalizationLang
    {
        [StringValue("en-US")]
        English,
        [StringValue("fr-FR")]
        French,
        [StringValue("es-ES")]
        Spanish
    }
}
