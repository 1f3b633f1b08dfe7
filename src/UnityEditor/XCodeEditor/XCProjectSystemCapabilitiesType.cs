/*
 * Names three project capability kinds, implicitly numbered 0 for ApplePay through 2 for
 * AppleiCloud.
 */
using System.Runtime.CompilerServices;

namespace UnityEditor.XCodeEditor
{
    public enum XCProjectSystemCapabilitiesType
    {
        XCProjectSystemCapabilitiesTypeApplePay,
        XCProjectSystemCapabilitiesTypeApplePush,
        XCProjectSystemCapabilitiesTypeAppleiCloud
    }
}
