using Xunit;

// The tests drive Windows Forms windows, which must not run on several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
