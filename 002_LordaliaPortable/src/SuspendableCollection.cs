/*
 * An ObservableCollection whose change notifications pause while any SuspendNotifications call is
 * unmatched; suspensions nest, and when the last one ends a single Reset is raised instead of the
 * dropped events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

public class SuspendableCollection<T> : ObservableCollection<T>
{
    private int suspendCount;

    public SuspendableCollection(IEnumerable<T> range) : base(range)
    {
    }

    public void SuspendNotifications() =>
        suspendCount++;

    public void ResumeNotifications()
    {
        // Resuming with no open suspension throws, so the count never goes below zero.
        if (suspendCount <= 0)
        {
            throw new InvalidOperationException();
        }

        suspendCount--;

        if (suspendCount == 0)
        {
            // Example: two suspends and then two resumes take the count from 2 to 1 to 0, so Reset
            // is raised only after the second resume.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
    {
        if (suspendCount == 0)
        {
            base.OnCollectionChanged(e);
        }
    }
}
