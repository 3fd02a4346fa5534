using Xunit;

// WinForms under Mono keeps one message loop; the tests must not create controls on parallel threads.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
