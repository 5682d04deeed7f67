/*
 * Declares an empty class with no members in the DentedPixel namespace.
 */
namespace DentedPixel {
        public class LeanDummy {
    }
}
