using Xunit;

// The library keeps its state in static fields and files beside the program: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
