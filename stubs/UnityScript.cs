// Stand-in for UnityScript's Array (UnityScript.Lang.Array): only the type of one unused field of
// shoot. Not UnityScript.
namespace UnityScript.Lang
{
    public class Array { }
}
