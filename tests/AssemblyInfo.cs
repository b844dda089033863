using Xunit;

// log4net's configuration, the registry and the usage statistics are shared by the whole process
[assembly: CollectionBehavior(DisableTestParallelization = true)]
