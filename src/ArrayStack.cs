/// <summary>
/// A fixed-capacity last-in-first-out store backed by an array: Insert writes at the top index and
/// Extract reads back from it, and both return false instead of growing or throwing. A separate
/// cursor walks the stored items from the bottom up, in insertion order, through GetFirst and then
/// repeated GetNext calls.
/// </summary>
public class ArrayStack
{
	
}

public class ArrayStack<T> where T : new()
{
    private T[] _list;
    private int _lastElement;
    private int _cursor;
	
	public ArrayStack(int max)
    {
		_list = new T[max];
		_lastElement = 0;
	}
	
	public bool Insert(T p)
    {
	    if (_lastElement == _list.Length)
            return false;
        
	    _list[_lastElement] = p;	
	    _lastElement++;
        
	    return true;
    }	
	
	public bool Extract(out T p)
    {
	    if (_lastElement == 0) {
            p = default(T);
		    return false;
	    }
	
	    _lastElement--;
	    p = _list[_lastElement];
	    return true;
    }
    
    public T GetFirst()
    {
        if (_lastElement == 0)
            return default(T);
        
        _cursor = 0; 
        return _list[_cursor];
    }
    
    public T GetNext()
    {
        _cursor++;        
        // Returns default once the cursor passes the top item, which marks the end of the walk.
        if (_cursor >= _lastElement)
            return default(T);
        
        return _list[_cursor];
    }
    
    public int Count {
        get { return _lastElement; }
    }
    
    public void Clear()
    {
        _lastElement = 0;
    }
}
