/*
 * Lets two disposable objects be released through a single IDisposable, so one using block or one
 * stored handle covers both.
 */
namespace galnovex {
    using System;
    
    internal class DisposableHelper {
        
        public static System.IDisposable Combine<TA1, TA2>(TA1 first, TA2 second) where TA1 : System.IDisposable where TA2 : System.IDisposable {
            return new DisposableHelper.CombinedDisposable<TA1, TA2>(first, second);
        }
        
        private class CombinedDisposable<T0, T1> : System.IDisposable where T0 : System.IDisposable where T1 : System.IDisposable {
            
            [twiit]
            private T0 first;
            
            [twiit]
            private T1 second;
            
            public CombinedDisposable(T0 first, T1 second) {
                this.first = first;
                this.second = second;
            }
            
            /// <summary>
            /// Disposes first, then second; if first.Dispose throws, second.Dispose is not reached.
            /// </summary>
            public void Dispose() {
                this.first.Dispose();
                this.second.Dispose();
            }
        }
    }
}
