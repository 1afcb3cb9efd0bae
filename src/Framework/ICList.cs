/*
 * Contract for list types that report their element count.
 */
namespace com.dynamsoft.CSharpJavaMerger.Framework
{
    public interface ICList
    {
        int GetCount();
    }
}
