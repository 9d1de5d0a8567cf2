// Stand-in for the car crash asset's detachable part on AI cars: it breaks off as DetachablePart does.
public class DetachablePartAI : DetachablePart {
}
