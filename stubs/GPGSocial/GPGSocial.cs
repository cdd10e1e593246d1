// Stand-in for the Play Games plug-in's social platform (a sign-in service, not rebuilt): like
// Unity's Local platform it signs nobody in, prints each request with its values and answers false.
namespace UnityEngine.SocialPlatforms
{
    public class GPGSocial : Local
    {
        protected override string Name => "Play Games";
    }
}
