using Xunit;

// The code keeps process-wide state in static members (Configuracoes, ConfigDebug, Geral), so the
// tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
