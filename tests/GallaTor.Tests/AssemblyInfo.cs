// MessageLogger et UserMessage sont partagés par tout le processus : les tests ne tournent pas
// en parallèle.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
