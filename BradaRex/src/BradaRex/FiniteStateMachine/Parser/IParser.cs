namespace BradaRex.FiniteStateMachine.Parser {
    /// <summary>
    /// 有限状态机解析器接口
    /// </summary>
    public interface IParser<T> {
        /// <summary>
        /// 在文本文件 即为所解析的类型创建其有限状态机
        /// </summary>
        /// <param name="file">文本文件路径</param>
        /// <returns>通过解析创建好的有限状态机</returns>
        FiniteStateMachine<T> Parse(string file);
    }
}
