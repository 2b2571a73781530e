/// <summary>
/// Contract for a stream of doubles: push samples, read the result, and reset to a starting value.
/// </summary>
public interface Filter
{
    void push(double datum);
	
    double get();
	
    void reset(double init);
}
