using Xunit;

// The event bus and the durable playlists are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
