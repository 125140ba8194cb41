using Xunit;

// The windows share one UI thread and static module instances: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
