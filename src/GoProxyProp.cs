/// <summary>
/// Holds one mutable value of type T in a shareable reference object.
/// </summary>
public class GoProxyProp<T> {
	public GoProxyProp(T startValue) { value = startValue; }
    public T value { get; set; }
}
