// Stand-in for the Google Play Games and Google Play Common plug-ins: the scripts import these
// namespaces and use nothing of them; the play services themselves stand in behind Social.
namespace GooglePlayGames
{
}

namespace GooglePlayGames.BasicApi
{
}

namespace Google.Play.Common
{
}
