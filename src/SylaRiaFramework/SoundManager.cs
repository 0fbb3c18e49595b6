/*
 * A static counter of audio bytes that callers set directly.
 */
namespace SylaRiaFramework {

    public static class SoundManager {

        /// <summary>
        /// メモリ上のオーディオのバイト数
        /// </summary>
        public static long soundAmountSize;
    }
}
