/*
 * Names three case outcomes 0 to 2; ShowCaseCreation is 0 and the default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ECaseRecommendationStatus
    {
        ShowCaseCreation,
        CreateAutoCase,
        NoCaseRequired
    }
}
