// The stand-in engine keeps its state in statics: test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
