/*
 * Models a shape made of one or more 2D line segments and orders two such shapes against each
 * other. Init copies and normalizes the segments. Setup must run before any query: it classifies
 * the shape, then fills the bounding rect, the domain wedges and the top-view data, in that order,
 * since each step reads what the previous one wrote. CheckContain tests a point against the
 * domains. GetFrontObject compares two set-up objects using top-view data, then wedge containment,
 * and finally segment pair tests that end in GetFrontLine.
 */
using UnityEngine;
using BririlinLibrary;
using bririlin.types;
using bririlin.unity.m3d4.object3d;
using bririlin.unity.m3d4.util3d;
using java.lang;

namespace main.zext {
	public class ZObjectExt {
		/// <summary>
		/// Setup picks one of these. LINE, VERTICAL or HORIZONTAL describe a single segment by its
		/// endpoints; CONVEX or CONCAVE describe two or more segments by the y directions of the
		/// first two.
		/// </summary>
		public const int STRUCT_LINE = 0;		public const int STRUCT_CONVEX = 1;		public const int STRUCT_CONCAVE = 2;		public const int STRUCT_VERTICAL = 3;		public const int STRUCT_HORIZONTAL = 4;
		public int lineNum_;
		/// <summary>
		/// Flat endpoints, four ints per segment (x1, y1, x2, y2), already shifted by the Init
		/// origin. The array can be longer than lineNum_ * 4 because it is kept at least 8 long and
		/// reused across Init calls.
		/// </summary>
		public int[] lines_;
		public int objectId_;
		public int depthMin_;
		public int depthMax_;
		public float depth_;
		public bool depthFix_;
		/// <summary>
		/// Inclusive bounding rect of all endpoints: boundR_ and boundB_ are the max coordinates,
		/// and the width and height count both ends.
		/// </summary>
		public int boundX_;
		public int boundY_;
		public int boundW_;
		public int boundH_;
		public int boundR_;
		public int boundB_;
		/// <summary>
		/// Domain wedges, DOMAIN_STRIDE ints each: an apex point plus a left and a right point. A
		/// point is inside when it lies between the apex-to-left and apex-to-right edges.
		/// </summary>
		public int[] domains_;
		public int domainNum_;
		public int structType_;
		/// <summary>
		/// tvFit_ is true when every segment is nearly axis-aligned after the top-view transform;
		/// containment and ordering then use tvDomainsPoint_, the transformed apex of each domain,
		/// instead of the wedge edges.
		/// </summary>
		public bool tvFit_;
		public int tvBoundX_;
		public int tvBoundY_;
		public int tvBoundW_;
		public int tvBoundH_;
		public int[] tvDomainsPoint_;
		public int[] refers_;
		public int[] referRelation_;
		public int referNum_;
		public int referDecides_;
		public int referValue_;

		/// <summary>
		/// Offsets within one domain block. Indices 6 to 11 repeat 0 to 5 for the second domain, so
		/// domain j starts at j * DOMAIN_STRIDE (6).
		/// </summary>
		public static int DOMAIN_X = 0;
		public static int DOMAIN_Y = 1;
		public static int DOMAIN_LEFT_X = 2;
		public static int DOMAIN_LEFT_Y = 3;
		public static int DOMAIN_RIGHT_X = 4;
		public static int DOMAIN_RIGHT_Y = 5;		
		public static int DOMAIN_2X = 6;
		public static int DOMAIN_2Y = 7;
		public static int DOMAIN_LEFT_2X = 8;
		public static int DOMAIN_LEFT_2Y = 9;
		public static int DOMAIN_RIGHT_2X = 10;
		public static int DOMAIN_RIGHT_2Y = 11;		
		public static int DOMAIN_END = 12;		
		public static int DOMAIN_STRIDE = DOMAIN_END / 2;
		
		/// <summary>
		/// Scratch arrays shared by all instances for the fixed-arity overloads; they only stage
		/// values, since the main Init copies them into lines_ before returning.
		/// </summary>
		private static int[] init_tmp1 = new int[4];
		private static int[] init_tmp2 = new int[8];
		
		public void Init(int x, int y, int x1, int y1, int x2, int y2, int objectId) {
			init_tmp1[0] = x1;
			init_tmp1[1] = y1;
			init_tmp1[2] = x2;
			init_tmp1[3] = y2;
			Init(x, y, init_tmp1, 4, objectId);
		}
		public void Init(int x, int y, int ax1, int ay1, int ax2, int ay2, int bx1, int by1, int bx2, int by2, int objectId) {
			init_tmp2[0] = ax1;
			init_tmp2[1] = ay1;
			init_tmp2[2] = ax2;
			init_tmp2[3] = ay2;
			init_tmp2[4] = bx1;
			init_tmp2[5] = by1;
			init_tmp2[6] = bx2;
			init_tmp2[7] = by2;
			Init(x, y, init_tmp2, 8, objectId);
		}
		public void Init(int x, int y, int[] lines, int objectId) {
			Init(x, y, lines, lines.Length, objectId);
		}
		/// <summary>
		/// Copies count / 4 segments, ignoring leftover ints, and shifts them by (x, y). Depth
		/// fields are reset, but Setup must still be called to refresh the derived data.
		/// </summary>
		public void Init(int x, int y, int[] lines, int count, int objectId) {
			int size = count;
			if (size < 8) {
				size = 8;
			}
			if (lines_ == null || lines_.Length < size) {
				lines_ = new int[size];
			}
			lineNum_ = (count / 4);
			for (int i = 0; i < lineNum_; i++) {
				int j = i * 4;
				// Swaps the ends so the first point is the leftmost, or for equal x the one with
				// the larger y: (5,2)-(3,7) becomes (3,7)-(5,2), and (4,1)-(4,6) becomes
				// (4,6)-(4,1).
				if (lines[j] >= lines[(j + 2)] && (lines[j] != lines[(j + 2)] || lines[(j + 1)] <= lines[(j + 3)])) {
					lines_[j] = lines[(j + 2)];
					lines_[(j + 1)] = lines[(j + 3)];
					lines_[(j + 2)] = lines[j];
					lines_[(j + 3)] = lines[(j + 1)];
				}
				else {
					lines_[j] = lines[j];
					lines_[(j + 1)] = lines[(j + 1)];
					lines_[(j + 2)] = lines[(j + 2)];
					lines_[(j + 3)] = lines[(j + 3)];
				}
			}
			size = (lineNum_ * 2 * 2);
			for (int i = 0; i < size; i += 2) {
				lines_[i] += x;
				lines_[(i + 1)] += y;
			}
			objectId_ = objectId;
			depthMin_ = 0;
			depthMax_ = 0;
			depth_ = 0.0f;
			depthFix_ = false;
			// Existing refer arrays are kept; only missing ones are created empty.
			if (refers_ == null) {
				refers_ = new int[0];
			}
			if (referRelation_ == null) {
				referRelation_ = new int[0];
			}
		}

		public void Setup() {
			// Equal x is checked first, so a zero-length segment is classed VERTICAL.
			if (lineNum_ <= 1) {
				if (lines_[0] == lines_[2]) {
					structType_ = STRUCT_VERTICAL;
				}
				else if (lines_[1] == lines_[3]) {
					structType_ = STRUCT_HORIZONTAL;
				}
				else {
					structType_ = STRUCT_LINE;
				}
			}
			else {
				// Only the first two segments are inspected: CONVEX when the first segment's y
				// grows from start to end or the second's y shrinks, CONCAVE otherwise.
				if (lines_[1] < lines_[3] || lines_[7] < lines_[5]) {
					structType_ = STRUCT_CONVEX;
				}
				else {
					structType_ = STRUCT_CONCAVE;
				}
			}
			// Order matters: UpdateDomain needs structType_, and UpdateTopViewInfo reads domains_
			// and domainNum_.
			UpdateBoundingRect();
			UpdateDomain();
			UpdateTopViewInfo();
			referNum_ = 0;
			referDecides_ = 0;
			referValue_ = 0;
		}
		public void UpdateBoundingRect() {
			int minX = lines_[0];
			int maxX = lines_[0];
			int minY = lines_[1];
			int maxY = lines_[1];
			int coordNum = (lineNum_ * 2 * 2);
			for (int i = 2; i < coordNum; i += 2) {
				if (lines_[i] < minX) {
					minX = lines_[i];
				}
				if (lines_[i] > maxX) {
					maxX = lines_[i];
				}
				if (lines_[(i + 1)] < minY) {
					minY = lines_[(i + 1)];
				}
				if (lines_[(i + 1)] > maxY) {
					maxY = lines_[(i + 1)];
				}
			}
			boundX_ = minX;
			boundY_ = minY;
			boundR_ = maxX;
			boundB_ = maxY;
			// Width and height are inclusive: x from 3 to 10 gives boundW_ 8.
			boundW_ = maxX - minX + 1;
			boundH_ = maxY - minY + 1;
		}
		public bool CheckContain(int x, int y) {
			// Uses the same top-view mapping as UpdateTopViewInfo: (4, 3) gives tvX 10 and tvY 1,
			// with x / 2 truncated.
			return CheckContain(x, y, x + y * 2, y - x / 2);
		}
		public bool CheckContain(int x, int y, int tvX, int tvY) {
			// Points whose y exceeds boundB_ are rejected before any domain test.
			if (boundB_ < y) {
				return false;
			}
			// Top-view test: the point is inside when both its coordinates are at or below those
			// of any domain apex.
			if (tvFit_) {
				for (int i = 0; i < domainNum_; i++) {
					int pointX = tvDomainsPoint_[i * 2];
					int pointY = tvDomainsPoint_[i * 2 + 1];
					if (tvX <= pointX && tvY <= pointY) {
						return true;
					}
				}
				return false;
			}
			int side = 0;
			for (int i = 0; i < domainNum_; i++) {
				int domOffset = DOMAIN_STRIDE * i;
				// Cross-product sign of the point against the apex-to-left edge. The point must be
				// on the non-negative side of it and the non-positive side of the apex-to-right
				// edge. With domainNum_ 0 (VERTICAL), nothing is ever contained.
				side = x * (domains_[(domOffset + DOMAIN_Y)] - domains_[(domOffset + DOMAIN_LEFT_Y)]) + domains_[(domOffset + DOMAIN_X)] * (domains_[(domOffset + DOMAIN_LEFT_Y)] - y) + domains_[(domOffset + DOMAIN_LEFT_X)] * (y - domains_[(domOffset + DOMAIN_Y)]);
				if (side >= 0) {
					side = x * (domains_[(domOffset + DOMAIN_Y)] - domains_[(domOffset + DOMAIN_RIGHT_Y)]) + domains_[(domOffset + DOMAIN_X)] * (domains_[(domOffset + DOMAIN_RIGHT_Y)] - y) + domains_[(domOffset + DOMAIN_RIGHT_X)] * (y - domains_[(domOffset + DOMAIN_Y)]);
					if (side <= 0) {
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Returns 1 to pick object1, 2 to pick object2, and -1 when no order is found. Both
		/// objects must have run Setup. Tests go from coarse to detailed, and the first decisive
		/// one returns.
		/// </summary>
		public static int GetFrontObject(ZObjectExt object1, ZObjectExt object2) {
			if (object1.tvFit_ && object2.tvFit_) {
				bool allFound = true;
				// Same test as object1.CheckWrapTopView(object2): each apex of object2 must be
				// strictly lower in both coordinates than some apex of object1.
				for (int i = 0; i < object2.domainNum_; i++)
				{
					bool found = false;
					for (int j = 0; j < object1.domainNum_; j++)
					{
						if (object2.tvDomainsPoint_[(i * 2)] < object1.tvDomainsPoint_[(j * 2)] && object2.tvDomainsPoint_[(i * 2 + 1)] < object1.tvDomainsPoint_[(j * 2 + 1)])
						{
							found = true;
							break;
						}
					}
					if (!found) {
						allFound = false;
						break;
					}
				}
				if (allFound) {
					return 1;
				}
				allFound = true;
				for (int k = 0; k < object1.domainNum_; k++)
				{
					bool found = false;
					for (int l = 0; l < object2.domainNum_; l++)
					{
						if (object1.tvDomainsPoint_[k * 2] < object2.tvDomainsPoint_[l * 2] && object1.tvDomainsPoint_[k * 2 + 1] < object2.tvDomainsPoint_[l * 2 + 1])
						{
							found = true;
							break;
						}
					}
					if (!found) {
						allFound = false;
						break;
					}
				}
				if (allFound) {
					return 2;
				}
				bool overlap1 = false;
				for (int k = 0; k < object1.domainNum_; k++)
				{
					if (object2.tvBoundX_ <= object1.tvDomainsPoint_[k * 2] && object2.tvBoundY_ <= object1.tvDomainsPoint_[k * 2 + 1])
					{
						overlap1 = true;
						break;
					}
				}
				bool overlap2 = false;
				for (int l = 0; l < object2.domainNum_; l++)
				{
					if (object1.tvBoundX_ <= object2.tvDomainsPoint_[l * 2] && object1.tvBoundY_ <= object2.tvDomainsPoint_[l * 2 + 1])
					{
						overlap2 = true;
						break;
					}
				}
				// If only one side overlaps, that side decides the order. If neither overlaps, the
				// result is -1. If both overlap, the code continues to the rect check and the
				// segment tests.
				if (overlap1) {
					if (!overlap2) {
						return 1;
					}
				}
				else {
					if (overlap2) {
						return 2;
					}
					return -1;
				}
				if (object1.tvBoundX_ > object2.tvBoundX_ + object2.tvBoundW_ || object1.tvBoundY_ > object2.tvBoundY_ + object2.tvBoundH_ || object1.tvBoundX_ + object1.tvBoundW_ < object2.tvBoundX_ || object1.tvBoundY_ + object1.tvBoundH_ < object2.tvBoundY_) {
					return -1;
				}
			}
			else {
				// CheckWrapOverlap returns 1 for full containment, 0 for partial contact and -1
				// for none. A full wrap in either direction decides first.
				int wrap1 = object1.CheckWrapOverlap(object2);
				if (wrap1 == 1) {
					return 1;
				}
				int wrap2 = object2.CheckWrapOverlap(object1);
				if (wrap2 == 1) {
					return 2;
				}
				bool overlap1 = wrap1 == 0;
				bool overlap2 = wrap2 == 0;
				if (overlap1) {
					if (!overlap2) {
						return 1;
					}
				}
				else {
					if (overlap2) {
						return 2;
					}
					return -1;
				}
				// Separated bounding rects give no order; overlapping rects continue to the
				// segment tests below.
				if (object1.boundX_ > object2.boundX_ + object2.boundW_ || object1.boundY_ > object2.boundY_ + object2.boundH_ || object1.boundX_ + object1.boundW_ < object2.boundX_ || object1.boundY_ + object1.boundH_ < object2.boundY_) {
					return -1;
				}
			}
			// The first exact segment pair that Util.CheckHitLinePlane accepts decides through
			// GetFrontLine. priority is set when object1's segment is the shorter one, comparing
			// squared lengths so no square root is needed.
			int line1 = 0;
			int offset1 = 0;
			while (line1 < object1.lineNum_) {
				int k = 0;
				int l = 0;
				while (k < object2.lineNum_) {
					if (Util.CheckHitLinePlane(object1.lines_[offset1], object1.lines_[(offset1 + 1)], object1.lines_[(offset1 + 2)], object1.lines_[(offset1 + 3)], object2.lines_[l], object2.lines_[(l + 1)], object2.lines_[(l + 2)], object2.lines_[(l + 3)])) {
						float dx1 = (float)(object1.lines_[(offset1 + 2)] - object1.lines_[offset1]);
						float dy1 = (float)(object1.lines_[(offset1 + 3)] - object1.lines_[(offset1 + 1)]);
						float dx2 = (float)(object2.lines_[(l + 2)] - object2.lines_[l]);
						float dy2 = (float)(object2.lines_[(l + 3)] - object2.lines_[(l + 1)]);
						bool priority = dx1 * dx1 + dy1 * dy1 < dx2 * dx2 + dy2 * dy2;
						return ZObjectExt.GetFrontLine(object1.lines_[offset1], object1.lines_[(offset1 + 1)], object1.lines_[(offset1 + 2)], object1.lines_[(offset1 + 3)], object2.lines_[l], object2.lines_[(l + 1)], object2.lines_[(l + 2)], object2.lines_[(l + 3)], priority);
					}
					k++;
					l += 4;
				}
				line1++;
				offset1 += 4;
			}
			// Second pass on segments lengthened by half a unit at each end, so pairs that only
			// meet at or near an endpoint also register. GetFrontLine still receives the original
			// integer ends.
			int lineA = 0;
			int offsetA = 0;
			while (lineA < object1.lineNum_) {
				float ax1 = (float)object1.lines_[offsetA];
				float ay1 = (float)object1.lines_[(offsetA + 1)];
				float ax2 = (float)object1.lines_[(offsetA + 2)];
				float ay2 = (float)object1.lines_[(offsetA + 3)];
				float dx = ax2 - ax1;
				float dy = ay2 - ay1;
				float len = FastMath.Sqrt(dx * dx + dy * dy);
				// dx and dy become half of the unit direction: (0,0)-(4,0) has len 4, so dx is 0.5
				// and the segment grows to (-0.5,0)-(4.5,0).
				dx /= len * 2f;
				dy /= len * 2f;
				ax1 -= dx;
				ay1 -= dy;
				ax2 += dx;
				ay2 += dy;
				int m = 0;
				int offsetB = 0;
				while (m < object2.lineNum_) {
					float bx1 = object2.lines_[offsetB];
					float by1 = object2.lines_[(offsetB + 1)];
					float bx2 = object2.lines_[(offsetB + 2)];
					float by2 = object2.lines_[(offsetB + 3)];
					dx = bx2 - bx1;
					dy = by2 - by1;
					len = FastMath.Sqrt(dx * dx + dy * dy);
					dx /= len * 2f;
					dy /= len * 2f;
					bx1 -= dx;
					by1 -= dy;
					bx2 += dx;
					by2 += dy;
					if (Util.CheckHitLinePlane(ax1, ay1, ax2, ay2, bx1, by1, bx2, by2)) {
						float dx1 = (float)(object1.lines_[(offsetA + 2)] - object1.lines_[offsetA]);
						float dy1 = (float)(object1.lines_[(offsetA + 3)] - object1.lines_[(offsetA + 1)]);
						float dx2 = (float)(object2.lines_[(offsetB + 2)] - object2.lines_[offsetB]);
						float dy2 = (float)(object2.lines_[(offsetB + 3)] - object2.lines_[(offsetB + 1)]);
						bool priority = dx1 * dx1 + dy1 * dy1 < dx2 * dx2 + dy2 * dy2;
						return ZObjectExt.GetFrontLine(object1.lines_[offsetA], object1.lines_[(offsetA + 1)], object1.lines_[(offsetA + 2)], object1.lines_[(offsetA + 3)], object2.lines_[offsetB], object2.lines_[(offsetB + 1)], object2.lines_[(offsetB + 2)], object2.lines_[(offsetB + 3)], priority);
					}
					m++;
					offsetB += 4;
				}
				lineA++;
				offsetA += 4;
			}
			return -1;
		}
		/// <summary>
		/// True when every apex of obj is strictly lower in both top-view coordinates than some
		/// apex of this object; also true when obj has no domains.
		/// </summary>
		public bool CheckWrapTopView(ZObjectExt obj) {
			for (int i = 0; i < obj.domainNum_; i++) {
				int objPointX = obj.tvDomainsPoint_[i * 2];
				int objPointY = obj.tvDomainsPoint_[i * 2 + 1];
				bool found = false;
				for (int j = 0; j < domainNum_; j++) {
					int pointX = tvDomainsPoint_[j * 2];
					int pointY = tvDomainsPoint_[j * 2 + 1];
					if (objPointX < pointX && objPointY < pointY) {
						found = true;
						break;
					}
				}
				if (!found) {
					return false;
				}
			}
			return true;
		}
		/// <summary>
		/// True when any apex of this object is at or above obj's top-view minimum corner in both
		/// coordinates.
		/// </summary>
		public bool CheckOverlapTopView(ZObjectExt obj) {
			for (int i = 0; i < domainNum_; i++) {
				int pointX = tvDomainsPoint_[i * 2];
				int pointY = tvDomainsPoint_[i * 2 + 1];
				if (obj.tvBoundX_ <= pointX && obj.tvBoundY_ <= pointY) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Counts how many sampled endpoints of obj fall inside this object's domains, stopping at
		/// the first outside point after an inside one. All inside gives 1 and some gives 0. If
		/// none are inside, a crossing between obj's segments and the domain edges also gives 0;
		/// otherwise the result is -1.
		/// </summary>
		public int CheckWrapOverlap(ZObjectExt obj) {
			int inCount = 0;
			for (int i = 0; i < obj.lineNum_ + 1; i++) {
				// Picks offsets 0, 2, 6, 8 and so on. For two segments, that is the first
				// segment's start and end plus the second segment's end.
				int pointOffset = (i + i / 2) * 2;
				int px = obj.lines_[pointOffset];
				int py = obj.lines_[pointOffset + 1];
				bool found = false;
				for (int j = 0; j < domainNum_; j++) {
					int domOffset = DOMAIN_STRIDE * j;
					int side = px * (domains_[domOffset + DOMAIN_Y] - domains_[domOffset + DOMAIN_LEFT_Y]) + domains_[domOffset + DOMAIN_X] * (domains_[domOffset + DOMAIN_LEFT_Y] - py) + domains_[domOffset + DOMAIN_LEFT_X] * (py - domains_[domOffset + DOMAIN_Y]);
					if (side >= 0) {
						side = px * (domains_[domOffset + DOMAIN_Y] - domains_[domOffset + DOMAIN_RIGHT_Y]) + domains_[domOffset + DOMAIN_X] * (domains_[domOffset + DOMAIN_RIGHT_Y] - py) + domains_[domOffset + DOMAIN_RIGHT_X] * (py - domains_[domOffset + DOMAIN_Y]);
						if (side <= 0) {
							found = true;
							break;
						}
					}
				}
				if (found) {
					inCount++;
				}
				else {
					if (inCount > 0) {
						break;
					}
				}
			}
			if (obj.lineNum_ + 1 == inCount) {
				return 1;
			}
			if (inCount > 0) {
				return 0;
			}
			int coordNum = obj.lineNum_ * 2 * 2;
			int k = 0;
			while (k < coordNum) {
				for (int j = 0; j < domainNum_; j++) {
					int domOffset = DOMAIN_STRIDE * j;
					bool hit = CheckHitLineSegment(domains_[domOffset + DOMAIN_X], domains_[domOffset + DOMAIN_Y], domains_[domOffset + DOMAIN_LEFT_X], domains_[domOffset + DOMAIN_LEFT_Y], obj.lines_[k], obj.lines_[(k + 1)], obj.lines_[(k + 2)], obj.lines_[(k + 3)]);
					if (hit) {
						return 0;
					}
					hit = CheckHitLineSegment(domains_[domOffset + DOMAIN_X], domains_[domOffset + DOMAIN_Y], domains_[domOffset + DOMAIN_RIGHT_X], domains_[domOffset + DOMAIN_RIGHT_Y], obj.lines_[k], obj.lines_[(k + 1)], obj.lines_[(k + 2)], obj.lines_[(k + 3)]);
					if (hit) {
						return 0;
					}
				}
				k += 4;
			}
			return -1;
		}
		/// <summary>
		/// Returns false when both segment ends lie strictly on the same side of the line through
		/// vec1 and vec2; the product is taken in long so it cannot overflow int. After that, only
		/// vec1's side of the segment's line is checked, not vec2's.
		/// </summary>
		private static bool CheckHitLineSegment(int vec1x, int vec1y, int vec2x, int vec2y, int seg1x, int seg1y, int seg2x, int seg2y) {
			int side1 = seg1x * (vec1y - vec2y) + vec1x * (vec2y - seg1y) + vec2x * (seg1y - vec1y);
			int side2 = seg2x * (vec1y - vec2y) + vec1x * (vec2y - seg2y) + vec2x * (seg2y - vec1y);
			if (side1 != 0 && (long)side1 * side2 > 0) {
				return false;
			}
			side1 = vec1x * (seg1y - seg2y) + seg1x * (seg2y - vec1y) + seg2x * (vec1y - seg1y);
			return side1 >= 0;
		}
		/// <summary>
		/// The shorter segment (A when priority is set) is judged by its midpoint's side of the
		/// other segment's line, and a positive side means it wins. For A (1,4)-(3,4) against B
		/// (0,0)-(4,0), the midpoint is (2,4) and sideA is 16, so the result is 1.
		/// </summary>
		public static int GetFrontLine(int ax1, int ay1, int ax2, int ay2, int bx1, int by1, int bx2, int by2, bool priority) {
			int adx = ax2 - ax1;
			int ady = ay2 - ay1;
			int bdx = bx2 - bx1;
			int bdy = by2 - by1;
			if (priority) {
				int aMidX = ax1 + adx / 2;
				int aMidY = ay1 + ady / 2;
				int sideA = aMidX * (by1 - by2) + bx1 * (by2 - aMidY) + bx2 * (aMidY - by1);
				bool aFront;
				// If the midpoint is collinear, A wins when its larger endpoint y is at least both
				// of B's endpoint y values.
				if (sideA == 0) {
					if (ay1 > ay2)
						aFront = (ay1 >= by1 && !(ay1 < by2));
					else
						aFront = (ay2 >= by1 && !(ay2 < by2));
				}
				else {
					aFront = (sideA > 0);
				}
				return aFront ? 1 : 2;
			}
			// Mirror case: B's midpoint is tested against A's line, and the result codes are
			// swapped accordingly.
			int bMidX = bx1 + bdx / 2;
			int bMidY = by1 + bdy / 2;
			int sideB = bMidX * (ay1 - ay2) + ax1 * (ay2 - bMidY) + ax2 * (bMidY - ay1);
			bool bFront;
			if (sideB == 0) {
				if (by1 > by2)
					bFront = (by1 >= ay1 && !(by1 < ay2));
				else
					bFront = (by2 >= ay1 && !(by2 < ay2));
			}
			else {
				bFront = (sideB > 0);
			}
			return bFront ? 2 : 1;
		}
		
		/// <summary>
		/// Builds the wedges from the segments according to structType_; the array is allocated
		/// once and then reused.
		/// </summary>
		public void UpdateDomain() {
			if (domains_ == null) {
				domains_ = new int[DOMAIN_END * 2];
			}
			switch (structType_) {
				case STRUCT_LINE:
				domainNum_ = 1;
				// Derives the right point. For (0,0)-(4,2), the apex is (4,2) and the left point
				// is (0,0), so the right point becomes (4 - (0-2)*2, 2 + (0-4)/2) = (8,0).
				if (lines_[1] < lines_[3]) {
					domains_[DOMAIN_X] = lines_[2];
					domains_[DOMAIN_Y] = lines_[3];
					domains_[DOMAIN_LEFT_X] = lines_[0];
					domains_[DOMAIN_LEFT_Y] = lines_[1];
					domains_[DOMAIN_RIGHT_X] = domains_[DOMAIN_X] - (domains_[DOMAIN_LEFT_Y] - domains_[DOMAIN_Y]) * 2;
					domains_[DOMAIN_RIGHT_Y] = domains_[DOMAIN_Y] + (domains_[DOMAIN_LEFT_X] - domains_[DOMAIN_X]) / 2;
				}
				else {
					// Derives the left point. For (0,2)-(4,0), the apex is (0,2) and the right
					// point is (4,0), so the left point becomes (0 + (0-2)*2, 2 - (4-0)/2) =
					// (-4,0).
					domains_[DOMAIN_X] = lines_[0];
					domains_[DOMAIN_Y] = lines_[1];
					domains_[DOMAIN_RIGHT_X] = lines_[2];
					domains_[DOMAIN_RIGHT_Y] = lines_[3];
					domains_[DOMAIN_LEFT_X] = domains_[DOMAIN_X] + (domains_[DOMAIN_RIGHT_Y] - domains_[DOMAIN_Y]) * 2;
					domains_[DOMAIN_LEFT_Y] = domains_[DOMAIN_Y] - (domains_[DOMAIN_RIGHT_X] - domains_[DOMAIN_X]) / 2;
				}
				break;
				// The apex is the first segment's end, the left point is its start, and the right
				// point is the second segment's end.
				case STRUCT_CONVEX:
				domainNum_ = 1;
				domains_[DOMAIN_X] = lines_[2];
				domains_[DOMAIN_Y] = lines_[3];
				domains_[DOMAIN_LEFT_X] = lines_[0];
				domains_[DOMAIN_LEFT_Y] = lines_[1];
				domains_[DOMAIN_RIGHT_X] = lines_[6];
				domains_[DOMAIN_RIGHT_Y] = lines_[7];
				break;
				// Two wedges, using the same derivation formulas as STRUCT_LINE: one at the first
				// segment's start with a derived left point, and one at the second segment's end
				// with a derived right point.
				case STRUCT_CONCAVE:
				domainNum_ = 2;
				domains_[DOMAIN_X] = lines_[0];
				domains_[DOMAIN_Y] = lines_[1];
				domains_[DOMAIN_RIGHT_X] = lines_[2];
				domains_[DOMAIN_RIGHT_Y] = lines_[3];
				domains_[DOMAIN_LEFT_X] = domains_[DOMAIN_X] + (domains_[DOMAIN_RIGHT_Y] - domains_[DOMAIN_Y]) * 2;
				domains_[DOMAIN_LEFT_Y] = domains_[DOMAIN_Y] - (domains_[DOMAIN_RIGHT_X] - domains_[DOMAIN_X]) / 2;
				domains_[DOMAIN_2X] = lines_[6];
				domains_[DOMAIN_2Y] = lines_[7];
				domains_[DOMAIN_LEFT_2X] = lines_[4];
				domains_[DOMAIN_LEFT_2Y] = lines_[5];
				domains_[DOMAIN_RIGHT_2X] = domains_[DOMAIN_2X] - (domains_[DOMAIN_LEFT_2Y] - domains_[DOMAIN_2Y]) * 2;
				domains_[DOMAIN_RIGHT_2Y] = domains_[DOMAIN_2Y] + (domains_[DOMAIN_LEFT_2X] - domains_[DOMAIN_2X]) / 2;
				break;
				case STRUCT_VERTICAL:
				// With no domains, CheckContain and CheckWrapOverlap never find a point inside a
				// vertical object.
				domainNum_ = 0;
				break;
				case STRUCT_HORIZONTAL:
				domainNum_ = 1;
				domains_[DOMAIN_X] = lines_[0];
				domains_[DOMAIN_Y] = lines_[1];
				domains_[DOMAIN_RIGHT_X] = lines_[2];
				domains_[DOMAIN_RIGHT_Y] = lines_[3];
				domains_[DOMAIN_LEFT_X] = domains_[DOMAIN_X] - 1;	// 左の辺は線をそのまま左へ: 線より上 (奥) が領域 (int.MaxValue の点では外積が桁あふれする)
				domains_[DOMAIN_LEFT_Y] = domains_[DOMAIN_Y];
				break;
			}
		}
		/// <summary>
		/// Maps endpoints to the top view with (x + 2y, y - x/2) and keeps an inclusive rect of
		/// them. tvFit_ is cleared once any segment moves more than 1 in both tvX and tvY;
		/// (0,0)-(4,-2) maps to (0,0)-(0,-4) and still fits.
		/// </summary>
		public void UpdateTopViewInfo() {
			tvFit_ = true;
			int minX = int.MaxValue;
			int maxX = int.MinValue;
			int minY = int.MaxValue;
			int maxY = int.MinValue;
			int coordNum = lineNum_ * 2 * 2;
			for (int i = 0; i < coordNum; i += 4) {
				int tvX1 = lines_[i] + lines_[i + 1] * 2;
				int tvY1 = lines_[i + 1] - lines_[i] / 2;
				int tvX2 = lines_[i + 2] + lines_[i + 3] * 2;
				int tvY2 = lines_[i + 3] - lines_[i + 2] / 2;
				if (tvFit_ && JMath.Abs(tvX2 - tvX1) > 1 && JMath.Abs(tvY2 - tvY1) > 1) {
					tvFit_ = false;
				}
				if (tvX1 < minX) {
					minX = tvX1;
				}
				if (tvX1 > maxX) {
					maxX = tvX1;
				}
				if (tvX2 < minX) {
					minX = tvX2;
				}
				if (tvX2 > maxX) {
					maxX = tvX2;
				}
				if (tvY1 < minY) {
					minY = tvY1;
				}
				if (tvY1 > maxY) {
					maxY = tvY1;
				}
				if (tvY2 < minY) {
					minY = tvY2;
				}
				if (tvY2 > maxY) {
					maxY = tvY2;
				}
			}
			tvBoundX_ = minX;
			tvBoundY_ = minY;
			tvBoundW_ = maxX - minX + 1;
			tvBoundH_ = maxY - minY + 1;
			// Four ints hold two apex points, enough for the two CONCAVE domains.
			if (tvDomainsPoint_ == null) {
				tvDomainsPoint_ = new int[4];
			}
			// Apex points are refreshed only when the object fits; otherwise they keep earlier
			// values. CheckContain reads them only when tvFit_ is set, and GetFrontObject only
			// when both objects fit.
			if (tvFit_) {
				for (int j = 0; j < domainNum_; j++) {
					int domX = domains_[j * DOMAIN_STRIDE + DOMAIN_X];
					int domY = domains_[j * DOMAIN_STRIDE + DOMAIN_Y];
					tvDomainsPoint_[j * 2] = domX + domY * 2;
					tvDomainsPoint_[j * 2 + 1] = domY - domX / 2;
				}
			}
		}
	}
}
