// The game keeps static state (singletons, PlayerPrefsManager), so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
