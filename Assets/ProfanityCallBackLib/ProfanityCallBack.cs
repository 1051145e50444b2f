/*
 * Delegate signatures used by the profanity OnComplete: an error, or the profane flag.
 */
namespace ProfanityCallBackLib
{
    public delegate void OnError(IxdalorError err);
    public delegate void OnSuccess(bool profane);
}
