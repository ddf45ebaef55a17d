/*
 * an internal MenuEditorBase subclass that adds only a parameterless constructor.
 */
using System.Runtime.CompilerServices;

namespace TORBENIX.Authoring.Internal
{
    internal class FallbackWriter : MenuEditorBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FallbackWriter()
        {
        }
    }
}
