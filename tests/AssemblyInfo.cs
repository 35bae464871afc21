using Xunit;

// The engine stand-in keeps global state (scene, time, PlayerPrefs).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
