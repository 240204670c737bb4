// Mono loads assemblies unsafely from parallel test threads: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
