/*
 * Empty base type that the announcement action payload classes derive from.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ActionData
{

}
