using System;
using System.Threading;
using System.Threading.Tasks;

namespace Lordalia.Portable.Helpers
{
    /// <summary>
    /// Lets one caller at a time into an async section: using (await Locker.LockAsync()) { ... }.
    /// </summary>
    public class AsyncLock
    {
        readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        public async Task<IDisposable> LockAsync()
        {
            await semaphore.WaitAsync();
            return new Releaser(semaphore);
        }

        sealed class Releaser : IDisposable
        {
            SemaphoreSlim semaphore;

            public Releaser(SemaphoreSlim semaphore)
            {
                this.semaphore = semaphore;
            }

            public void Dispose()
            {
                semaphore?.Release();
                semaphore = null;
            }
        }
    }
}
