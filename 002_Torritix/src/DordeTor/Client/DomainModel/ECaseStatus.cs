/*
 * Names 26 case states numbered 0 to 25 in declared order; CaseServiceUnavailable is 0 and the
 * default.
 */
namespace Torritix.DordeTor.Client.DomainModel
{
    public enum ECaseStatus
    {
        CaseServiceUnavailable,
        CaseAccessException,
        NoCaseUpdated,
        NoCaseDiagnosticsOnly,
        CaseCreated,
        CaseAppended,
        CaseExists,
        NoCaseExists,
        CaseInvalidData,
        InProgress,
        CaseAppendedDispatchAddressUpdateFailed,
        Submitted,
        Open,
        CustomerDeferred,
        Resolved,
        Unavailable,
        Closed,
        /// <summary>
        /// These upper-case members are distinct from the camel-case ones above:
        /// CASE_SERVICE_UNAVAILABLE is 17, not 0, so the two never compare equal.
        /// </summary>
        CASE_SERVICE_UNAVAILABLE,
        CASE_ACCESS_EXCEPTION,
        NO_CASE_UPDATED,
        FORWARDED_SERVICENOW,
        POLICY_UNDEFINED,
        POLICY_THRESHHOLD_NOTREACHED,
        POLICY_DISABLED,
        POLICY_ANALYTICS,
        ReOpen
    }
}
