/*
 * Names seven base script and config entries numbered 0 to 6 in declared order;
 * BaseFeaturestateScript is 0 and the default, and LogSummaryConfig is 6.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum EBaseScriptFile
    {
        BaseFeaturestateScript,
        ConsumerFeaturestateScript,
        CommercialFeaturestateScript,
        UnconfiguredCommercialFeaturestateScript,
        PersistenceConsumerFeaturestateScript,
        TelemetryCollectionFeatureStateScript,
        LogSummaryConfig,
    }
}
