// Stand-in for UnityScript's runtime, which can't be had here: Main_Menu imports its namespace and
// calls none of its members.
namespace UnityScript.Lang
{
}
