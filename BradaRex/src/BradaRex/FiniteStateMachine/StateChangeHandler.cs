namespace BradaRex.FiniteStateMachine {
    /// <summary>
    /// 状态改变时引发事件的参数
    /// </summary>
    /// <typeparam name="T">状态机主体类</typeparam>
    /// <param name="last">上一个状态</param>
    /// <param name="current">当前状态</param>
    /// <param name="token">状态机主体对象</param>
    public delegate void StateChangeHandler<T>(State<T> last, State<T> current, T token);
}
