using Xunit;

// The program keeps its display settings and the active unit in static fields, so the tests
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
