using Xunit;

// The tests share one display, the device picker's static flags and the clipboard.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
