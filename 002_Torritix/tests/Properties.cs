using Xunit;

// The installer keeps its run state in statics (ApplicationInfo, DependencyConfig, the registry).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
