/*
 * Payload for REDIRECT_URL actions, holding a single url field.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class RedirectActionData : ActionData
{
    public string url;

    public override string ToString()
    {
        string text =
        @"
            url: {0}
        ";
        return string.Format(text, url);
    }
}
