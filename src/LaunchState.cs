/// <summary>
/// 启动流程的状态. Launcher enters the state from Create, then each frame asks CheckTransition for
/// the next one and otherwise calls Update; a paused state gets neither.
/// </summary>
public abstract class LaunchState
{
	public bool pause = false;

	public static LaunchState Create()
	{
		return new InitRes();
	}

	public abstract void Enter();

	public abstract void Exit();

	public abstract void Update();

	public abstract LaunchState CheckTransition();

	public void SetPause(bool pause)
	{
		this.pause = pause;
	}

	public void ProcessingProgress(float progress, int total_steps, int now_step, string step_name, string progress_content)
	{
		ClauncherWindow.ProcessingProgress(progress, total_steps, now_step, step_name, progress_content);
	}
}
