// The tests open WinForms dialogs on one Mono UI thread at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
