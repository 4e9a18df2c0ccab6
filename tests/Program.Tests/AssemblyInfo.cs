using Xunit;

// The app keeps its registries in statics, as the Unity host does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
