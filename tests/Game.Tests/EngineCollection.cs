using Xunit;

// Tests that run frames share the engine's static state, so they run one at a time.
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }
