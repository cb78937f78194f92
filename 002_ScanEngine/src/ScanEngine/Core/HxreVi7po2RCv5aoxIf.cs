using ScanEngine.Core;

namespace DuD9vN78xDoUTlkMQoy
{
    /// <summary>
    /// The engine's remover of found threats: cDeleteSpyware with its abort and pause flags
    /// reached through methods.
    /// </summary>
    internal class HxreVi7po2RCv5aoxIf : cDeleteSpyware
    {
        /// <summary>
        /// Whether the running delete was asked to stop.
        /// </summary>
        public bool GetAbortDelete()
        {
            return AbortDelete;
        }

        /// <summary>
        /// Asks the running delete to stop, or clears that request.
        /// </summary>
        public void SetAbortDelete(bool bAbort)
        {
            AbortDelete = bAbort;
        }

        /// <summary>
        /// Pauses or resumes the running delete.
        /// </summary>
        public void SetPauseDelete(bool bPause)
        {
            PauseDelete = bPause;
        }
    }
}
