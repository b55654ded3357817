// Stand-in for the gesture library's recogniser result; nothing of it is called.
public class PointCloudGesture {
}
