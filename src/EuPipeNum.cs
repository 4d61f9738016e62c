/// <summary>
/// Pipe segments: enum_pipe_start is 0 and each enum_pipe_partN has the value N, from 1 to 24. A
/// part number therefore converts to its member by a direct cast.
/// </summary>
public enum EuPipeNum
{
	enum_pipe_start, 
	enum_pipe_part1, 
	enum_pipe_part2, 
	enum_pipe_part3, 
	enum_pipe_part4, 
	enum_pipe_part5, 
	enum_pipe_part6, 
	enum_pipe_part7, 
	enum_pipe_part8, 
	enum_pipe_part9, 
	enum_pipe_part10, 
	enum_pipe_part11, 
	enum_pipe_part12, 
	enum_pipe_part13, 
	enum_pipe_part14, 
	enum_pipe_part15, 
	enum_pipe_part16, 
	enum_pipe_part17, 
	enum_pipe_part18, 
	enum_pipe_part19, 
	enum_pipe_part20, 
	enum_pipe_part21, 
	enum_pipe_part22, 
	enum_pipe_part23, 
	enum_pipe_part24,
}
