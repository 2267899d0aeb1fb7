using Xunit;

// The engine stand-in and ScoreTracker hold static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
